using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio.Settings;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A validation rule of the configuration: checks a field's value. Each kind has its own
    /// settings and check; fields, profiles and locators refer to a rule by its Id.
    /// </summary>
    [Serializable]
    public abstract class ValidationRuleBase : ISettingsObject, IGuidIdentified, IValidationRule
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public abstract ValidationRuleTypes ValidationRuleType { get; }

        /// <summary>
        /// A new rule of the kind.
        /// </summary>
        public static ValidationRuleBase Create(ValidationRuleTypes type)
        {
            switch (type)
            {
                case ValidationRuleTypes.Simple:
                    return new ValidationRuleSimple();
                case ValidationRuleTypes.Regex:
                    return new ValidationRuleRegex(false);
                case ValidationRuleTypes.List:
                    return new ValidationRuleList();
                case ValidationRuleTypes.Lookup:
                    return new ValidationRuleLookup();
                case ValidationRuleTypes.Date:
                    return new ValidationRuleDate();
                case ValidationRuleTypes.Function:
                    return new ValidationRuleFunction();
                case ValidationRuleTypes.Script:
                    return new ValidationRuleScript();
                case ValidationRuleTypes.Invoice:
                    return new ValidationRuleInvoice();
                default:
                    throw new Exception("Unhandled validation rule type: " + type);
            }
        }

        /// <summary>
        /// Checks the result's value; ruleField is the rule's field the value belongs to (null:
        /// any). A kind without checks of its own accepts every value.
        /// </summary>
        public virtual ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            return new ValidationRuleResult();
        }

        public virtual List<ValidateResult> Validate()
        {
            return new List<ValidateResult>();
        }

        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = SettingsXml.Save(this, xml, "ValidationRule");
            element.SetAttribute("Type", ((int)ValidationRuleType).ToString(System.Globalization.CultureInfo.InvariantCulture));
            return element;
        }

        public virtual ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            SettingsXml.Load(this, xnMain);
            return this;
        }

        /// <summary>
        /// Before a copy goes to the clipboard, the items the rule refers to are stored in it, so
        /// that UpdateFromStored can resolve them where it is pasted; the base rule refers to
        /// none.
        /// </summary>
        public virtual void StoreItems()
        {
        }

        public virtual void UnStoreItems()
        {
        }

        public virtual void UpdateFromStored(RulePasteLogic logic)
        {
        }

        public virtual bool HasDatabaseId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
        }
    }
}
