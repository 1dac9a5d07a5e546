using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// Edits a validation rule of the Date kind: its name, description and test.
    /// </summary>
    public class ValidationRuleDateViewModel : ValidationRuleBaseViewModel
    {
        public ValidationRuleDateViewModel(ValidationRuleBase item) : base(item)
        {
        }
    }
}
