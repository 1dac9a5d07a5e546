/*
 * Checks a value's length and characters against the limits set on the rule; each check runs only
 * when its flag is on, and the first failing check gives the result.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio.Settings;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Simple kind: the value's length and characters, each check when it is on.
    /// </summary>
    [Serializable]
    public class ValidationRuleSimple : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Simple;

        public bool CheckMinLength { get; set; }

        public bool CheckMaxLength { get; set; }

        public bool CheckAllowedChars { get; set; }

        public bool CheckUnallowedChars { get; set; }

        public int MinLength { get; set; }

        public int MaxLength { get; set; }

        /// <summary>
        /// The only characters the value may hold.
        /// </summary>
        public string AllowedChars { get; set; }

        /// <summary>
        /// Characters the value may not hold.
        /// </summary>
        public string UnallowedChars { get; set; }

        public override ValidationRuleResult Execute(WorkflowDocument doc, ExtractionResult result, int processId, IProgress<object> progress, CancellationToken ct, SrcApplications application, BaseDocumentProcess docProcess, IValidationRuleField ruleField)
        {
            // A null value counts as empty, so it fails a minimum length above zero but passes
            // both character checks.
            string value = result.Value ?? "";
            // With MinLength 3, "ab" fails; a value of exactly MinLength or MaxLength characters
            // passes.
            if (CheckMinLength && value.Length < MinLength)
                return ValidationRuleResult.Invalid("Value shorter than " + MinLength + " characters");
            if (CheckMaxLength && value.Length > MaxLength)
                return ValidationRuleResult.Invalid("Value longer than " + MaxLength + " characters");
            // With AllowedChars null or empty, any non-empty value fails; for example AllowedChars
            // "0123456789" refuses "12a".
            if (CheckAllowedChars && value.Any(p => !(AllowedChars ?? "").Contains(p)))
                return ValidationRuleResult.Invalid("Value holds characters that are not allowed");
            // Both character checks share one message, so it does not tell which of them failed.
            if (CheckUnallowedChars && value.Any(p => (UnallowedChars ?? "").Contains(p)))
                return ValidationRuleResult.Invalid("Value holds characters that are not allowed");
            return new ValidationRuleResult();
        }
    }
}
