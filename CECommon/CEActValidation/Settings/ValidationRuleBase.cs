using System;
using CECommon.Interfaces;

namespace CEActValidation.Settings
{
    /// <summary>
    /// A rule field values are checked with (the classification and locator settings keep one).
    /// </summary>
    [Serializable]
    public class ValidationRuleBase : IValidationRule
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public virtual ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Normal;
    }
}
