namespace CEActRecognition.Settings
{
    /// <summary>
    /// Languages an OCR profile can recognise.
    /// </summary>
    public enum OcrLanguages
    {
        English,
        Dutch,
        German,
        French,
        Spanish,
        Italian
    }
}
