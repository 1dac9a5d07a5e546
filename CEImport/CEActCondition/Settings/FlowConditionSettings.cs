using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActCondition.Settings
{
    /// <summary>
    /// Profile of a workflow condition (waypoint), whose routes lead to the next
    /// activities.
    /// </summary>
    [Serializable]
    public class FlowConditionSettings : SettingsProfile
    {
        public List<FlowConditionRoute> Routes { get; set; } = new List<FlowConditionRoute>();
    }
}
