using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    /// <summary>
    /// Edits a validation rule of the Invoice kind: its name, description and test.
    /// </summary>
    public class ValidationRuleInvoiceViewModel : ValidationRuleBaseViewModel
    {
        public ValidationRuleInvoiceViewModel(ValidationRuleBase item) : base(item)
        {
        }
    }
}
