using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition on the value of an extraction field of the document: it holds when the field
    /// has a value (that its validation rule accepts).
    /// </summary>
    [Serializable]
    public class ClassificationTypeField : ActivityProcessTypeField
    {
        public FieldFormatterBase Formatter { get; set; }

        public ValidationRuleBase ValidationRule { get; set; }
    }
}
