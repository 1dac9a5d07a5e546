using System;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A validation rule of plain checks. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ValidationRuleSimple : ValidationRuleBase
    {
    }
}
