using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActRouting.Settings
{
    /// <summary>
    /// Profile of a routing activity, which routes documents to projects.
    /// </summary>
    [Serializable]
    public class RoutingSettings : SettingsProfile
    {
        /// <summary>
        /// The projects the routing sends documents to.
        /// </summary>
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();

        /// <summary>
        /// The workflow ends for a document once it is routed.
        /// </summary>
        public bool IsStopAfterRouting { get; set; }
    }
}
