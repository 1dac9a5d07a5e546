/*
 * Cleans an extracted value and then rewrites it through a template. The enabled clean-up steps
 * run in a fixed order: spaces, removed characters, kept characters, then replacements. Each
 * function placeholder in OutputFormat is then replaced by a transform of the whole cleaned value.
 * Every placeholder works on that same cleaned text, not on the output of earlier placeholders,
 * and text outside placeholders is copied unchanged.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using CECommon.Structures;
using VeltaRio.Settings;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// A formatter of the Simple kind: takes out spaces and characters, replaces characters, then
    /// writes the value into the output format, whose functions stand for parts of it:
    /// {LEFT(n)}, {RIGHT(n)}, {MID(start)}, {MID(start,length)} (start counts from 1),
    /// {LEADINGZERO(length)}, {UCASE()}, {LCASE()}, {NCASE()}. An empty output format gives the
    /// value itself.
    /// </summary>
    [Serializable]
    public class FieldFormatterSimple : FieldFormatterBase
    {
        public bool RemoveSpaces { get; set; }

        public bool CheckRemoveChars { get; set; }

        public bool CheckRemoveExceptChars { get; set; }

        public bool CheckReplaceChars { get; set; }

        public string RemoveChars { get; set; }

        /// <summary>
        /// The only characters kept.
        /// </summary>
        public string RemoveExceptChars { get; set; }

        /// <summary>
        /// Each entry "old=new" replaces the text old by new.
        /// </summary>
        public List<string> ReplaceChars { get; set; } = new List<string>();

        public string OutputFormat { get; set; }

        public override string Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress)
        {
            string value = result.Value ?? "";
            if (RemoveSpaces)
                value = Regex.Replace(value, @"\s", "");
            if (CheckRemoveChars && !string.IsNullOrEmpty(RemoveChars))
                value = new string(value.Where(p => !RemoveChars.Contains(p)).ToArray());
            if (CheckRemoveExceptChars)
                value = new string(value.Where(p => (RemoveExceptChars ?? "").Contains(p)).ToArray());
            if (CheckReplaceChars)
            {
                // Entries run in list order, each on the result of the one before: with "a=b" then
                // "b=c", "a" becomes "c".
                foreach (string replace in ReplaceChars.Where(p => p.Contains('=')))
                {
                    // Only the first "=" splits, so "a=b=c" replaces "a" by "b=c". An entry that
                    // starts with "=" is skipped, since Replace rejects an empty old text.
                    int separator = replace.IndexOf('=');
                    if (separator > 0)
                        value = value.Replace(replace.Substring(0, separator), replace.Substring(separator + 1));
                }
            }
            if (string.IsNullOrEmpty(OutputFormat))
                return value;

            string source = value;
            // Names match in any case; arguments may hold only digits, commas and spaces, so a
            // placeholder like {LEFT(-1)} is copied literally.
            return Regex.Replace(OutputFormat, @"\{(LEFT|RIGHT|MID|LEADINGZERO|UCASE|LCASE|NCASE)\(([0-9, ]*)\)\}", match =>
            {
                // UCASE, LCASE and NCASE ignore their arguments.
                int[] args = match.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => int.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
                switch (match.Groups[1].Value.ToUpperInvariant())
                {
                    case "LEFT":
                        // Lengths past the end are clipped: {LEFT(10)} of "ABC" gives "ABC".
                        return source.Substring(0, Math.Min(args[0], source.Length));
                    case "RIGHT":
                        return source.Substring(Math.Max(0, source.Length - args[0]));
                    case "MID":
                        // Start 0 acts as 1, and a start past the end gives an empty string:
                        // {MID(2,3)} of "ABCDE" gives "BCD".
                        int start = Math.Min(Math.Max(args[0] - 1, 0), source.Length);
                        return args.Length > 1 ? source.Substring(start, Math.Min(args[1], source.Length - start)) : source.Substring(start);
                    case "LEADINGZERO":
                        // Pads only and never cuts: {LEADINGZERO(5)} of "42" gives "00042".
                        return source.PadLeft(args[0], '0');
                    case "UCASE":
                        return source.ToUpperInvariant();
                    case "LCASE":
                        return source.ToLowerInvariant();
                    default:
                        // NCASE lower-cases first because ToTitleCase leaves all-capital words as
                        // they are: "JOHN SMITH" gives "John Smith".
                        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(source.ToLowerInvariant());
                }
            }, RegexOptions.IgnoreCase);
        }
    }
}
