namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// The outcome of a validation rule on a value: valid or not, and why not.
    /// </summary>
    public class ValidationRuleResult
    {
        public bool IsValidAll { get; set; } = true;

        public string ErrDescription { get; set; }

        public static ValidationRuleResult Invalid(string errDescription)
        {
            return new ValidationRuleResult { IsValidAll = false, ErrDescription = errDescription };
        }
    }
}
