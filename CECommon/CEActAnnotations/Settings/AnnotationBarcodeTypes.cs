/*
 * Barcode kinds to choose from; a separator sheet draws QR_CODE and DATAMATRIX square.
 */
namespace CEActAnnotations.Settings
{
    public enum AnnotationBarcodeTypes
    {
        QR_CODE,
        CODE_128,
        CODE_39,
        DATAMATRIX,
        PDF_417
    }
}
