using CECommon.Interfaces;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A column of a lookup rule's database that a validated field can be mapped to.
    /// </summary>
    [Serializable]
    public class ValidationRuleLookupField : IValidationRuleField
    {
        public string Name { get; set; }
    }
}
