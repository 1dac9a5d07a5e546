namespace CECommon.Structures
{
    /// <summary>
    /// File formats a document can come in, named by their file extension; the last three are
    /// what a mail holds and what has no known format.
    /// </summary>
    public enum SupportedFileFormats
    {
        PDF,
        XPS,
        OXPS,
        ANY2PDF,
        XLS,
        XLSX,
        XLSM,
        DOC,
        DOCM,
        DOCX,
        PPT,
        PPTX,
        PPS,
        PPSX,
        VSD,
        XML,
        TXT,
        JPG,
        JPEG,
        PNG,
        BMP,
        GIF,
        TIF,
        TIFF,
        MSG,
        EML,
        BINARYMSG,
        BINARYTNEF,
        UnsupportedFileFormats
    }
}
