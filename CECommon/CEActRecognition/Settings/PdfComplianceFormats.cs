namespace CEActRecognition.Settings
{
    /// <summary>
    /// The PDF standard a written PDF follows.
    /// </summary>
    public enum PdfComplianceFormats
    {
        None,
        PdfA1b,
        PdfA2b,
        PdfA3b
    }
}
