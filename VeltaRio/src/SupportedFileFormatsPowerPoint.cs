namespace VeltaRio
{
    /// <summary>
    /// Extensions (upper case, no dot) of the PowerPoint files whose text is read without OCR.
    /// </summary>
    public enum SupportedFileFormatsPowerPoint
    {
        PPTX
    }
}
