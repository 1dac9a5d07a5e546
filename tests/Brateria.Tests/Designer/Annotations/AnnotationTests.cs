/*
 * Checks the text and barcode annotation printers on small PNG pages made with SkiaSharp, and the
 * separator sheet generator on a PDF. Each test works in its own temp folder, which Dispose
 * removes. The printers write into a Medium and an AnnotationOutputData, and the tests read the
 * printed file back to check pixels, a decoded barcode, or the text and images of the PDF page.
 */
using CEActAnnotations;
using CEActAnnotations.Settings;
using CECommon.Structures;
using SkiaSharp;
using UglyToad.PdfPig;
using Xunit;

namespace Brateria.Tests.Designer.Annotations
{
    public class AnnotationTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("annotation").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void TextAnnotationIsPrintedInItsBoxOnATestImage()
        {
            string image = Path.Combine(folder, "page.png");
            using (var bitmap = new SKBitmap(400, 300))
            {
                bitmap.Erase(SKColors.White);
                using (var stream = File.Create(image))
                    bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
            }
            // Bottom right with margins of 10 and a 200 by 40 box on a 400 by 300 page places the
            // box at x 190 to 390 and y 250 to 290, the area where dark pixels are expected.
            var settings = new TextAnnotationSettings { DocumentLocation = DocumentLocations.BottomRight, MarginRight = 10, MarginBottom = 10, Width = 200, Height = 40, AnnotationText = "PAID {CEAnnotationPageNumber}/{CEAnnotationPageCount}" };
            var medium = new Medium(image);
            var output = new AnnotationOutputData();

            new AnnotationTextPrinter(null, 0, CancellationToken.None).PrintText(new WorkflowDocument(null, ""), medium, settings, settings.AnnotationText, null, output);

            // After printing, the medium points to a new file instead of the source image.
            Assert.NotEqual(image, medium.FileName);
            // The single-page image fills both page placeholders with 1.
            Assert.Equal("PAID 1/1", output.AnnotationText);
            using var printed = SKBitmap.Decode(medium.FileName);
            Assert.Contains(Pixels(printed, 190, 250, 390, 290), p => p.Red < 128);
            Assert.DoesNotContain(Pixels(printed, 0, 0, 180, 240), p => p.Red < 128);
        }

        [Fact]
        public void CounterOfTheFieldValueGoesUpPerDocumentAndAMissingKeyFails()
        {
            string counterFile = Path.Combine(folder, "counter.txt");
            // The counter file holds one key;value line per field value.
            File.WriteAllLines(counterFile, new[] { "A;41", "B;7" });
            var settings = new TextAnnotationSettings { CounterOption = AnnotationCounterOptions.PerDocument, CounterFileType = CounterFileTypes.PerFieldValue, CounterFileExtractionFieldName = "Desk", CounterFileMinValueLength = 4, AnnotationText = "{CEAnnotationCounter}" };
            var document = new WorkflowDocument { ImportFields = { new ImportField { Name = "Desk", Value = "A" } } };
            var output = new AnnotationOutputData();

            new AnnotationTextPrinter(null, 0, CancellationToken.None).PrintText(document, new Medium(WhitePng("a.png")), settings, settings.AnnotationText, counterFile, output);
            document.ImportFields[0].Value = "C";
            var missing = Record.Exception(() => new AnnotationTextPrinter(null, 0, CancellationToken.None).PrintText(document, new Medium(WhitePng("c.png")), settings, settings.AnnotationText, counterFile, output));

            // A's counter of 41 goes up by one to 42 and is padded to the minimum length of 4,
            // giving 0042, while B's line is kept.
            Assert.Equal("0042", output.CounterValue);
            Assert.Equal(new[] { "A;42", "B;7" }, File.ReadAllLines(counterFile));
            // A field value with no line in the counter file makes the printer throw, with the
            // value named in quotes.
            Assert.Contains("'C'", missing.Message);
        }

        [Fact]
        public void BarcodeAnnotationIsPrintedAsAReadableCode()
        {
            var settings = new BarcodeAnnotationSettings { BarcodeType = AnnotationBarcodeTypes.QR_CODE, DocumentLocation = DocumentLocations.TopLeft, MarginLeft = 10, MarginTop = 10, Width = 80, Height = 80, AnnotationText = "DESK-4711" };
            var medium = new Medium(WhitePng("page.png"));

            new AnnotationBarcodePrinter(null, 0, CancellationToken.None).PrintBarcode(new WorkflowDocument(null, ""), medium, settings, settings.AnnotationText, null, new AnnotationOutputData());

            using var printed = SKBitmap.Decode(medium.FileName);
            // The decoded bitmap's raw bytes are read as BGRA32 so that ZXing can search them for
            // the QR code.
            var source = new ZXing.RGBLuminanceSource(printed.Bytes, printed.Width, printed.Height, ZXing.RGBLuminanceSource.BitmapFormat.BGRA32);
            Assert.Equal("DESK-4711", new ZXing.BarcodeReaderGeneric().Decode(source)?.Text);
        }

        [Fact]
        public void SeparatorSheetPdfHoldsTheDocumentTypeAndTheBarcodeText()
        {
            string file = Path.Combine(folder, "Separator_INVOICE_4711.pdf");

            new SeparatorSheetGenerator().GenerateSeparator(AnnotationBarcodeTypes.CODE_39, "4711", "INVOICE", file);

            using var pdf = PdfDocument.Open(file);
            var page = pdf.GetPage(1);
            Assert.Equal(1, pdf.NumberOfPages);
            Assert.Contains("INVOICE", page.Text);
            Assert.Contains("4711", page.Text);
            Assert.Single(page.GetImages());
        }

        /// <summary>
        /// Writes a 100 by 100 white PNG into the test folder and returns its path.
        /// </summary>
        private string WhitePng(string name)
        {
            string file = Path.Combine(folder, name);
            using var bitmap = new SKBitmap(100, 100);
            bitmap.Erase(SKColors.White);
            using var stream = File.Create(file);
            bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
            return file;
        }

        /// <summary>
        /// Yields the pixels row by row, with right and bottom exclusive, so (190, 250, 390, 290)
        /// covers 200 by 40 pixels.
        /// </summary>
        private static IEnumerable<SKColor> Pixels(SKBitmap bitmap, int left, int top, int right, int bottom)
        {
            for (int y = top; y < bottom; y++)
                for (int x = left; x < right; x++)
                    yield return bitmap.GetPixel(x, y);
        }
    }
}
