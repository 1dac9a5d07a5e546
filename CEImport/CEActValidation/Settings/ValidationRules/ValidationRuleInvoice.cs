using CECommon.Interfaces;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Invoice kind, with the fields a validated field can be mapped to. Members
    /// come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ValidationRuleInvoice : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Invoice;

        public List<IValidationRuleField> Fields { get; } = new List<IValidationRuleField>();
    }
}
