namespace CECommon
{
    /// <summary>
    /// File formats (by extension, upper case) an import takes in as documents. BINARYMSG and
    /// BINARYTNEF are the mail parts the import makes itself; UnsupportedFileFormats stands for
    /// every other format.
    /// </summary>
    public enum SupportedFileFormats
    {
        PDF,
        XPS,
        OXPS,
        ANY2PDF,
        TIF,
        TIFF,
        JPG,
        JPEG,
        PNG,
        BMP,
        GIF,
        DOC,
        DOCM,
        DOCX,
        XLS,
        XLSX,
        XLSM,
        PPT,
        PPTX,
        PPS,
        PPSX,
        VSD,
        XML,
        TXT,
        MSG,
        EML,
        BINARYMSG,
        BINARYTNEF,
        UnsupportedFileFormats
    }
}
