namespace CECommon.Structures
{
    /// <summary>
    /// What a recognition result holds: the text of an OCR run or the values of a barcode run.
    /// </summary>
    public enum RecogResultTypes
    {
        OcrResult,
        Barcode,
        Success = OcrResult
    }
}
