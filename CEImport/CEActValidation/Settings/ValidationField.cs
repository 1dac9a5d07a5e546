using CECommon.Interfaces;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;

namespace CEActValidation.Settings
{
    /// <summary>
    /// How a field of the extraction is validated and shown: its checks, its formatter and rules
    /// (kept by Id, found in the configuration's collections) and the rule fields it maps to (by
    /// name).
    /// </summary>
    [Serializable]
    public class ValidationField : IGuidIdentified
    {
        /// <summary>
        /// The id the field shares with the extraction field of its document type field.
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public FieldTypes FieldType { get; set; }

        public bool IsRequired { get; set; }

        public bool IsRemoveZone { get; set; }

        public bool IsConfirm { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsConfirmUntrained { get; set; }

        public bool IsAlwaysValid { get; set; }

        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// True for an entry of default settings, which is not kept with the profile's fields.
        /// </summary>
        public bool IsDefaultSettings { get; set; }

        public DesignFieldTypes DesignFieldType { get; set; }

        public Guid FormatterId { get; set; }

        public Guid ValidationRuleId { get; set; }

        public Guid ValidationRule2Id { get; set; }

        public string ValidationRuleFieldName { get; set; }

        public string ValidationRuleField2Name { get; set; }

        public FieldFormatterBase Formatter
        {
            get => FieldFormattersCollection.AllItems.FirstOrDefault(p => p.Id.Equals(FormatterId));
            set => FormatterId = value?.Id ?? Guid.Empty;
        }

        public ValidationRuleBase ValidationRule
        {
            get => ValidationRulesCollection.AllItems.FirstOrDefault(p => p.Id.Equals(ValidationRuleId));
            set => ValidationRuleId = value?.Id ?? Guid.Empty;
        }

        public ValidationRuleBase ValidationRule2
        {
            get => ValidationRulesCollection.AllItems.FirstOrDefault(p => p.Id.Equals(ValidationRule2Id));
            set => ValidationRule2Id = value?.Id ?? Guid.Empty;
        }

        public IValidationRuleField ValidationRuleField
        {
            get => RuleField(ValidationRule, ValidationRuleFieldName);
            set => ValidationRuleFieldName = value?.Name;
        }

        public IValidationRuleField ValidationRuleField2
        {
            get => RuleField(ValidationRule2, ValidationRuleField2Name);
            set => ValidationRuleField2Name = value?.Name;
        }

        private static IValidationRuleField RuleField(ValidationRuleBase rule, string name)
        {
            List<IValidationRuleField> fields = (rule as ValidationRuleLookup)?.Fields ?? (rule as ValidationRuleInvoice)?.Fields;
            return fields?.FirstOrDefault(p => p.Name.Equals(name));
        }
    }
}
