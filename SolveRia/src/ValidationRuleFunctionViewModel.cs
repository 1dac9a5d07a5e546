using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// Edits a validation rule of the Function kind: its name, description and test.
    /// </summary>
    public class ValidationRuleFunctionViewModel : ValidationRuleBaseViewModel
    {
        public ValidationRuleFunctionViewModel(ValidationRuleBase item) : base(item)
        {
        }
    }
}
