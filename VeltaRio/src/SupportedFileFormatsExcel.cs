namespace VeltaRio
{
    /// <summary>
    /// Extensions (upper case, no dot) of the Excel files whose text is read without OCR.
    /// </summary>
    public enum SupportedFileFormatsExcel
    {
        XLSX
    }
}
