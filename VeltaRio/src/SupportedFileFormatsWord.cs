namespace VeltaRio
{
    /// <summary>
    /// Extensions (upper case, no dot) of the Word and text files whose text is read without OCR.
    /// </summary>
    public enum SupportedFileFormatsWord
    {
        DOCX,
        TXT
    }
}
