namespace CEActRecognition.Settings
{
    /// <summary>
    /// How a searchable PDF is made.
    /// </summary>
    public enum PdfExportTypes
    {
        STANDARD,
        ABBYY
    }
}
