using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActZoneRemoval.Settings
{
    /// <summary>
    /// A zone removal profile: the extraction fields whose zones are removed from the
    /// pages, and how.
    /// </summary>
    [Serializable]
    public class ZoneRemovalSettings : SettingsProfile
    {
        public List<ZoneRemovalField> DocumentFields { get; set; } = new List<ZoneRemovalField>();

        /// <summary>
        /// Pages handled at the same time.
        /// </summary>
        public int MaxDegreeOfParallelism { get; set; } = 1;

        public ZoneRemovalModes ZoneRemovalMode { get; set; }

        public ZoneRemovalColors BorderColor { get; set; }

        public ZoneRemovalColors FillColor { get; set; } = ZoneRemovalColors.White;

        public ZoneRemovalColors TextColor { get; set; } = ZoneRemovalColors.Black;
    }
}
