using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// Edits a validation rule of the List kind: its name, description and test.
    /// </summary>
    public class ValidationRuleListViewModel : ValidationRuleBaseViewModel
    {
        public ValidationRuleListViewModel(ValidationRuleBase item) : base(item)
        {
        }
    }
}
