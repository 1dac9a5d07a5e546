namespace CECommon.Structures
{
    /// <summary>
    /// What a recognition result holds: the text of an OCR run or the values of a barcode run.
    /// </summary>
    public enum RecogResultTypes
    {
        OcrResult,
        Barcode,
        OCR_RESULT_TYPE = OcrResult,
        OCR = OcrResult,
        Words = OcrResult,
        LINE = OcrResult,
        Extraction = OcrResult,
        Success = OcrResult
    }
}
