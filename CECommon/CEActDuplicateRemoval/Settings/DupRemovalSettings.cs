using System;
using CECommon.Settings;

namespace CEActDuplicateRemoval.Settings
{
    /// <summary>
    /// A duplicates removal profile.
    /// </summary>
    [Serializable]
    public class DupRemovalSettings : SettingsProfile
    {
        public DupRemovalTypes DupRemovalType { get; set; }
    }
}
