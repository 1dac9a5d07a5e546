namespace CECommon.Structures
{
    /// <summary>
    /// A barcode found on a page: its value is the word's text.
    /// </summary>
    public class OcrBarcode : OcrWord
    {
        public string BarcodeType { get; set; }
    }
}
