using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// A profile of how a searchable PDF is written.
    /// </summary>
    public class PdfExportSettings : SettingsProfile
    {
        private PdfExportTypeSettings pdfExportTypeSettings = new PdfExportTypeStandardSettings();

        /// <summary>
        /// The kind of PdfExportTypeSettings; setting another kind gives settings of that kind.
        /// </summary>
        public PdfExportTypes PdfExportType
        {
            get => pdfExportTypeSettings.PdfExportType;
            set
            {
                if (value != pdfExportTypeSettings.PdfExportType)
                    pdfExportTypeSettings = value == PdfExportTypes.ABBYY ? new PdfExportTypeAbbyySettings() : new PdfExportTypeStandardSettings();
            }
        }

        public PdfExportTypeSettings PdfExportTypeSettings
        {
            get => pdfExportTypeSettings;
            set => pdfExportTypeSettings = value;
        }
    }
}
