using System;

namespace CEActZoneRemoval.Settings
{
    /// <summary>
    /// What zone removal does with one extraction field.
    /// </summary>
    [Serializable]
    public class ZoneRemovalField
    {
        public string Name { get; set; }

        /// <summary>
        /// The zones the field was found in are removed from the pages.
        /// </summary>
        public bool IsRemoveZones { get; set; }

        /// <summary>
        /// The field value is cleared.
        /// </summary>
        public bool IsClearField { get; set; }

        /// <summary>
        /// Text printed in the removed zone, with field placeholders.
        /// </summary>
        public string TextValue { get; set; }

        /// <summary>
        /// A field of the built-in default profile.
        /// </summary>
        public bool IsDefaultSettings { get; set; }
    }
}
