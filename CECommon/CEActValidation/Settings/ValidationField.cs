using System;
using CECommon.Interfaces;

namespace CEActValidation.Settings
{
    /// <summary>
    /// How a field's value is checked: its formatter, its rule (and the rule's field), whether it
    /// is required and must be confirmed.
    /// </summary>
    [Serializable]
    public class ValidationField
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public FieldFormatterBase Formatter { get; set; }

        public ValidationRuleBase ValidationRule { get; set; }

        public IValidationRuleField ValidationRuleField { get; set; }

        public bool IsRequired { get; set; }

        public bool IsConfirm { get; set; }
    }
}
