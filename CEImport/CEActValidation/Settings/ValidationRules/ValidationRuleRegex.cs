/*
 * Checks a value against a list of patterns, each with its own case, space and character-ignoring
 * options. Execute tries the enabled patterns in order and stops at the first full match.
 * Validate, SaveToXml and LoadFromXml extend the base rule with the pattern list, saved under a
 * Patterns element with one Pattern child per pattern.
 */
using System.Text.RegularExpressions;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio;
using VeltaRio.Settings;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Regex kind: the value is valid when one of the enabled patterns matches all
    /// of it, after the pattern's ignored spaces and characters are taken out.
    /// </summary>
    [Serializable]
    public class ValidationRuleRegex : ValidationRuleBase
    {
        /// <summary>
        /// A new rule starts with one enabled, empty pattern when addPattern is set.
        /// </summary>
        public ValidationRuleRegex(bool addPattern)
        {
            // Rules read back from XML get their patterns from LoadFromXml instead, which replaces
            // this list.
            if (addPattern)
                Patterns.Add(new Pattern(true));
        }

        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Regex;

        public List<Pattern> Patterns { get; set; } = new List<Pattern>();

        public override ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            foreach (Pattern pattern in Patterns.Where(p => p.Enabled))
            {
                // The value is reset for each pattern, so one pattern's ignored spaces or
                // characters never carry over to the next.
                string value = result.Value ?? "";
                if (pattern.IgnoreSpaces)
                    value = Regex.Replace(value, @"\s", "");
                // For example, with IgnoreChars "-" the value "12-34" is tested as "1234".
                if (!string.IsNullOrEmpty(pattern.IgnoreChars))
                    value = new string(value.Where(p => !pattern.IgnoreChars.Contains(p)).ToArray());
                // The group keeps the anchors around the whole pattern: "a|b" becomes "^(?:a|b)$",
                // so "ab" fails, while "^a|b$" would accept it.
                if (Regex.IsMatch(value, "^(?:" + pattern.SearchPattern + ")$", pattern.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None))
                    return new ValidationRuleResult();
            }
            // Also reached when no pattern is enabled.
            return ValidationRuleResult.Invalid("Value matches no pattern");
        }

        public override List<ValidateResult> Validate()
        {
            List<ValidateResult> results = base.Validate();
            Patterns.ForEach(p => results.AddRange(p.Validate()));
            return results;
        }

        public override XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = base.SaveToXml(xml);
            XmlElement patterns = xml.CreateElement("Patterns");
            Patterns.ForEach(p => patterns.AppendChild(SettingsXml.Save(p, xml, "Pattern")));
            element.AppendChild(patterns);
            return element;
        }

        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            base.LoadFromXml(xnMain, optional);
            // Replacing rather than appending keeps the patterns from doubling when the same rule
            // object is loaded again.
            Patterns = new List<Pattern>();
            foreach (XmlNode xnPattern in xnMain.SelectNodes("Patterns/Pattern"))
            {
                Pattern pattern = new Pattern(true);
                SettingsXml.Load(pattern, xnPattern);
                Patterns.Add(pattern);
            }
            return this;
        }
    }
}
