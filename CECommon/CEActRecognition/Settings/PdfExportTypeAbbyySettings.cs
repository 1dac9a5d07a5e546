using CEActImageCleanup.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// A searchable PDF written by the engine Abbyy; the LargeImage settings apply to pages of
    /// large images.
    /// </summary>
    public class PdfExportTypeAbbyySettings : PdfExportTypeSettings
    {
        public PdfExportTypeAbbyySettings()
        {
            PdfExportType = PdfExportTypes.ABBYY;
        }

        public ImageColorModes ColorMode { get; set; }

        public AbbyyMrcModes MrcMode { get; set; }

        public AbbyyExportModes ExportMode { get; set; }

        public AbbyyColorPictureFormats ColorPictureFormat { get; set; }

        public AbbyyColorPictureFormats ColorPictureFormatLargeImage { get; set; }

        public AbbyyBwPictureFormats BwPictureFormat { get; set; }

        public AbbyyBwPictureFormats BwPictureFormatLargeImage { get; set; }

        public AbbyyExportScenarios Scenario { get; set; }

        public AbbyyExportScenarios ScenarioLargeImage { get; set; }

        /// <summary>
        /// Resolution of the page images in dpi.
        /// </summary>
        public int Resolution { get; set; } = 300;

        public int ResolutionLargeImage { get; set; } = 150;

        public int JpegQuality { get; set; } = 80;

        public int JpegQualityLargeImage { get; set; } = 60;

        /// <summary>
        /// A PDF that holds text already is kept as it is.
        /// </summary>
        public bool PreventTextPdfRegeneration { get; set; }

        public bool PreventTextPdfRegenerationLargeImage { get; set; }

        /// <summary>
        /// A PDF the product made itself is written again all the same.
        /// </summary>
        public bool IsForcePdfRegenerationOnGenerated { get; set; }

        public bool IsPdfUACompliance { get; set; }

        public bool IsAlternativeExport { get; set; }

        public bool IsAlternativeLargeImage { get; set; }
    }
}
