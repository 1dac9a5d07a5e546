using System;
using CECommon.Interfaces;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A validation rule. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public abstract class ValidationRuleBase : IValidationRule, ISettingsObject
    {
        public string Name { get; set; }
    }
}
