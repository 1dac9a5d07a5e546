using System.ComponentModel;

namespace CEActCondition.Settings
{
    /// <summary>
    /// What decides a route of a workflow condition: a field (formatted and validated) or a
    /// script.
    /// </summary>
    public enum FlowConditionTypes
    {
        [Description("Field")]
        Field,
        [Description("Script")]
        Script
    }
}
