using System;
using CECommon.Settings;

namespace CEActRemoval.Settings
{
    /// <summary>
    /// A removal profile.
    /// </summary>
    [Serializable]
    public class RemovalSettings : SettingsProfile
    {
        public RemovalTypes RemovalType { get; set; }

        public RemovalPageTypes PageType { get; set; }

        /// <summary>
        /// Media left without pages are removed.
        /// </summary>
        public bool IsRemoveEmptyMedia { get; set; }
    }
}
