using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActRouting.Settings
{
    /// <summary>
    /// Profile of a routing activity, which routes documents to projects. Members come with the
    /// parts that use them.
    /// </summary>
    [Serializable]
    public class RoutingSettings : SettingsProfile
    {
        public bool IsStopAfterRouting { get; set; }

        /// <summary>
        /// The projects the routing sends documents to.
        /// </summary>
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();

        public bool HasProjectId(Guid projectId)
        {
            return ProjectIds.Contains(projectId);
        }

        public void ReplaceProjectId(Guid oldId, Guid newId)
        {
            for (int i = 0; i < ProjectIds.Count; i++)
            {
                if (ProjectIds[i].Equals(oldId))
                    ProjectIds[i] = newId;
            }
        }
    }
}
