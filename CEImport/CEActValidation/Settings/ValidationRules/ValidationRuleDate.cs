/*
 * Checks whether an extracted value parses as a date; the document, process and rule field passed
 * in are not used.
 */
using System.Globalization;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio.Settings;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Date kind: the value must be a date.
    /// </summary>
    [Serializable]
    public class ValidationRuleDate : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Date;

        public override ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            // Parsing follows the current culture, so one text may pass on one machine and fail on
            // another; surrounding spaces are allowed and a null value fails.
            return DateTime.TryParse(result.Value, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out _)
                ? new ValidationRuleResult()
                : ValidationRuleResult.Invalid("Not a date");
        }
    }
}
