using System;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CECommon.Settings;

namespace CEActCondition.Settings
{
    /// <summary>
    /// A route taken when the field value, formatted by Formatter, passes ValidationRule.
    /// </summary>
    [Serializable]
    public class FlowConditionTypeField : ActivityProcessTypeField
    {
        public FieldFormatterBase Formatter { get; set; }

        public ValidationRuleBase ValidationRule { get; set; }
    }
}
