using System.Collections.Generic;
using CEActValidation.Settings.ValidationRules;

namespace CEActValidation.Settings
{
    /// <summary>
    /// The validation rules of the loaded configuration. Members come with the parts that use
    /// them.
    /// </summary>
    public static class ValidationRulesCollection
    {
        public static List<ValidationRuleBase> AllItems { get; set; } = new List<ValidationRuleBase>();
    }
}
