using System;

namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// A button of the zone selection screen.
    /// </summary>
    [Serializable]
    public class ZoneSelectionActionButton
    {
        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The icon file.
        /// </summary>
        public string Icon { get; set; }

        public ZoneSelectionButtonActions Action { get; set; }
    }
}
