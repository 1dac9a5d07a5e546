using System;
using System.Xml.Serialization;
using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// A barcode settings profile.
    /// </summary>
    public class BarcodeSettings : BaseRecognitionSettings
    {
        private SettingsProfile includedOcrSettings;

        public BarcodeEngineTypes EngineType { get; set; }

        public BarcodeEngineSettings BarcodeEngineSettings { get; set; } = new BarcodeEngineSettings();

        /// <summary>
        /// The standard image cleanup profile applied to the pages first.
        /// </summary>
        public Guid ImageCleanupSettingsId { get; set; }

        /// <summary>
        /// The OCR profile whose text is read in the same run.
        /// </summary>
        public Guid IncludedOcrSettingsId { get; set; }

        /// <summary>
        /// Setting it sets IncludedOcrSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile IncludedOcrSettings
        {
            get => includedOcrSettings;
            set { includedOcrSettings = value; IncludedOcrSettingsId = value?.Id ?? Guid.Empty; }
        }
    }
}
