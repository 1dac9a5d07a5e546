namespace CEActRecognition.Settings
{
    /// <summary>
    /// The engines an OCR profile can use.
    /// </summary>
    public enum OcrEngineTypes
    {
        Abbyy
    }
}
