using CEActAnnotations.Settings;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SkiaSharp;

namespace CEActAnnotations
{
    /// <summary>
    /// Writes separator sheets: an A4 PDF page with the document type, a barcode of the barcode
    /// text and the text under it, put between documents that are scanned as one batch.
    /// </summary>
    public class SeparatorSheetGenerator
    {
        public void GenerateSeparator(AnnotationBarcodeTypes barcodeType, string barcodeText, string documentType, string fileName)
        {
            PdfFontResolver.Register();
            using (PdfDocument pdf = new PdfDocument())
            {
                PdfPage page = pdf.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                double width = page.Width.Point;
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                {
                    gfx.DrawString(documentType ?? "", new XFont("Arial", 36), XBrushes.Black, new XRect(0, 100, width, 60), XStringFormats.Center);
                    bool square = barcodeType == AnnotationBarcodeTypes.QR_CODE || barcodeType == AnnotationBarcodeTypes.DATAMATRIX;
                    XRect code = new XRect(width / 4, 250, width / 2, square ? width / 2 : 120);
                    using (SKBitmap barcode = AnnotationBarcodePrinter.CreateBarcode(barcodeType, barcodeText, (int)code.Width * 4, (int)code.Height * 4))
                        gfx.DrawImage(AnnotationBarcodePrinter.ToXImage(barcode), code);
                    gfx.DrawString(barcodeText ?? "", new XFont("Arial", 24), XBrushes.Black, new XRect(0, code.Bottom + 20, width, 40), XStringFormats.Center);
                }
                pdf.Save(fileName);
            }
        }
    }
}
