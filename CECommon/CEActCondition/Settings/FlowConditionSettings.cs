using CECommon.Settings;

namespace CEActCondition.Settings
{
    /// <summary>
    /// Profile of a workflow condition (waypoint), whose end points lead to the next activities.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class FlowConditionSettings : SettingsProfile
    {
    }
}
