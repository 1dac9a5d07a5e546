using System;

namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// How one extraction field is selected on the zone selection screen.
    /// </summary>
    [Serializable]
    public class ZoneSelectionField
    {
        public string Name { get; set; }

        /// <summary>
        /// Confidence from which a value counts as valid.
        /// </summary>
        public int ValidConfidenceUpper { get; set; }

        /// <summary>
        /// Confidence below which a value counts as invalid.
        /// </summary>
        public int ValidConfidenceLower { get; set; }

        public string InitialDescriptionValue { get; set; }

        public bool IsExtrapolateFull { get; set; }

        public bool IsExtrapolateParts { get; set; }

        /// <summary>
        /// A field of the built-in default profile.
        /// </summary>
        public bool IsDefaultSettings { get; set; }
    }
}
