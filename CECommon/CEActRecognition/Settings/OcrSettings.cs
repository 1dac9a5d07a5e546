using System;
using System.Xml.Serialization;
using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// An OCR settings profile; results made with it carry its Id.
    /// </summary>
    public class OcrSettings : BaseRecognitionSettings
    {
        private SettingsProfile includedBarcodeSettings;

        public OcrEngineTypes OcrEngineType { get; set; }

        public OcrEngineSettings OcrEngineSettings { get; set; } = new OcrEngineAbbyySettings();

        /// <summary>
        /// The standard image cleanup profile applied to the pages first.
        /// </summary>
        public Guid ImageCleanupSettingsId { get; set; }

        /// <summary>
        /// The barcode profile whose barcodes are read in the same run.
        /// </summary>
        public Guid IncludedBarcodeSettingsId { get; set; }

        /// <summary>
        /// Setting it sets IncludedBarcodeSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile IncludedBarcodeSettings
        {
            get => includedBarcodeSettings;
            set { includedBarcodeSettings = value; IncludedBarcodeSettingsId = value?.Id ?? Guid.Empty; }
        }
    }
}
