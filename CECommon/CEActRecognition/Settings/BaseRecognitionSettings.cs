using System;
using System.Xml.Serialization;
using CECommon.Settings;
using CECommon.Structures;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// What every recognition profile holds: the region read, the advanced image cleanup profile
    /// applied to the pages first, and what is written beside the results.
    /// </summary>
    public abstract class BaseRecognitionSettings : SettingsProfile
    {
        private SettingsProfile imageCleanupAdvancedSettings;

        public Region Region { get; set; } = new Region();

        public Guid ImageCleanupAdvancedSettingsId { get; set; }

        /// <summary>
        /// The advanced image cleanup profile; setting it sets ImageCleanupAdvancedSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile ImageCleanupAdvancedSettings
        {
            get => imageCleanupAdvancedSettings;
            set { imageCleanupAdvancedSettings = value; ImageCleanupAdvancedSettingsId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// Positions are written as on the deskewed page instead of the original one.
        /// </summary>
        public bool WriteDeskewedCoordinates { get; set; }

        public bool CreatePreviewImage { get; set; }

        public ValidationExportQualities ValidationExportQuality { get; set; }
    }
}
