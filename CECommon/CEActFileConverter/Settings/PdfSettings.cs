using System;
using System.Xml.Serialization;
using CECommon.Settings;

namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Conversion to PDF; the PDF export profile makes a searchable PDF of it.
    /// </summary>
    public class PdfSettings : TypeSettings
    {
        private SettingsProfile pdfExportSettings;

        public Guid PdfExportSettingsId { get; set; }

        /// <summary>
        /// The profile of the loaded configuration with PdfExportSettingsId; setting it sets
        /// PdfExportSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile PdfExportSettings
        {
            get => SettingsProfile.Find?.Invoke(PdfExportSettingsId) ?? pdfExportSettings;
            set { pdfExportSettings = value; PdfExportSettingsId = value?.Id ?? Guid.Empty; }
        }
    }
}
