namespace CEActRecognition.Settings
{
    /// <summary>
    /// A searchable PDF written with the product's own means.
    /// </summary>
    public class PdfExportTypeStandardSettings : PdfExportTypeSettings
    {
        public PdfExportTypeStandardSettings()
        {
            PdfExportType = PdfExportTypes.STANDARD;
        }
    }
}
