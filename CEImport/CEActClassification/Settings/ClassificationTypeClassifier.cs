using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition on the type a classification locator gives the document, from its least
    /// confidence on: the document has the result type of the pattern's children whose name it
    /// gives.
    /// </summary>
    [Serializable]
    public class ClassificationTypeClassifier : ActivityProcessTypeClassifier
    {
        public FieldFormatterBase Formatter { get; set; }

        public ValidationRuleBase ValidationRule { get; set; }
    }
}
