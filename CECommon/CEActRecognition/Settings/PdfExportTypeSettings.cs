using System;
using System.Xml.Serialization;
using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// What every kind of searchable PDF writing holds: the OCR profile the text comes from and
    /// the PDF standard followed.
    /// </summary>
    [XmlInclude(typeof(PdfExportTypeStandardSettings))]
    [XmlInclude(typeof(PdfExportTypeAbbyySettings))]
    public abstract class PdfExportTypeSettings
    {
        private SettingsProfile ocrSettings;

        public PdfExportTypes PdfExportType { get; set; }

        public Guid OcrSettingsId { get; set; }

        /// <summary>
        /// Setting it sets OcrSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile OcrSettings
        {
            get => ocrSettings;
            set { ocrSettings = value; OcrSettingsId = value?.Id ?? Guid.Empty; }
        }

        public PdfComplianceFormats PdfComplianceFormat { get; set; }
    }
}
