/*
 * Exercises Recognizer end to end on files the tests write themselves: PDFs built with PdfPig that
 * hold either a text layer or an embedded PNG, PNGs drawn with SkiaSharp, and a ZXing barcode.
 * Each test gets its own temporary folder and Recognizer, because xUnit makes a new instance for
 * each test, and Dispose removes the folder. The helpers write into that folder and return the
 * full path, which goes straight to PerformOcr, PerformBarcode or CreateSearchablePdf. Positions
 * are checked as fractions of the page width and height.
 */
using CEActRecognition;
using CEActRecognition.Settings;
using CECommon.Structures;
using SkiaSharp;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using ZXing;

namespace Brateria.Tests.Recognition
{
    public class RecognizerTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("recognizer").FullName;
        /// <summary>
        /// The recognizer is built with null, 0 and no cancellation, and each test uses this
        /// instance.
        /// </summary>
        private readonly Recognizer recognizer = new Recognizer(null, 0, CancellationToken.None);

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Takes ownership of the bitmap: it is disposed once it has been written as a PNG, so
        /// callers must not use it afterwards.
        /// </summary>
        private string Png(string name, SKBitmap bitmap)
        {
            using (bitmap)
            using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(Path.Combine(folder, name), data.ToArray());
            return Path.Combine(folder, name);
        }

        private string TextPng(string name, string text)
        {
            // A 1200 by 300 white canvas with 64-point black text whose baseline starts at x 60, y
            // 170. The text therefore begins at 60/1200 = 0.05 of the width and sits on a baseline
            // at 170/300 ≈ 0.57 of the height.
            var bitmap = new SKBitmap(1200, 300);
            using var canvas = new SKCanvas(bitmap);
            using var font = new SKFont(SKTypeface.Default, 64);
            canvas.Clear(SKColors.White);
            canvas.DrawText(text, 60, 170, font, new SKPaint { Color = SKColors.Black });
            return Png(name, bitmap);
        }

        /// <summary>
        /// The callback adds pages to the builder, and the built bytes are written only after it
        /// returns.
        /// </summary>
        private string Pdf(string name, Action<PdfDocumentBuilder> addPages)
        {
            var builder = new PdfDocumentBuilder();
            addPages(builder);
            File.WriteAllBytes(Path.Combine(folder, name), builder.Build());
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Expects exactly one result for the file. Page numbers in the list are one-based, as the
        /// PDF test shows.
        /// </summary>
        private OcrResult Ocr(string file, List<int> pages = null) =>
            recognizer.PerformOcr(file, new OcrSettings(), pages, null, null, true).Single();

        [Fact]
        public void FullOcrReadsChosenPagesOfPdfTextLayer()
        {
            string pdf = Pdf("text.pdf", b =>
            {
                var font = b.AddStandard14Font(Standard14Font.Helvetica);
                // Three A4 pages of 595 by 842 points, each holding one line at x 72 and y 720,
                // measured from the bottom.
                foreach (string text in new[] { "Alpha one", "Bravo two", "Charlie three" })
                    b.AddPage(PageSize.A4).AddText(text, 24, new PdfPoint(72, 720), font);
            });

            // Pages 1 and 3 are requested, and the result reports them as zero-based indices 0 and
            // 2.
            OcrResult result = Ocr(pdf, new List<int> { 1, 3 });

            Assert.Equal(new[] { 0, 2 }, result.Pages.Select(p => p.PageIndex));
            Assert.Equal(new[] { "Alpha one", "Charlie three" }, result.Pages.Select(p => p.Ocr));
            OcrWord word = result.Pages[1].Lines.Single().Words[0];
            Assert.Equal("Charlie", word.Text);
            // 72 points on a page 595 points wide gives a left of about 0.121, checked within
            // 0.01.
            Assert.InRange(word.Left, 72 / 595.0 - 0.01, 72 / 595.0 + 0.01);
            // PDF y runs upward, so the baseline at 720 lies (842 - 720) / 842 ≈ 0.145 from the
            // top. The bottom of the word, Top + Height, should land there.
            Assert.InRange(word.Top + word.Height, (842 - 720) / 842.0 - 0.01, (842 - 720) / 842.0 + 0.01);
        }

        [Fact]
        public void FullOcrRecognisesPngText()
        {
            OcrResult result = Ocr(TextPng("text.png", "INVOICE 4711"));

            OcrPage page = Assert.Single(result.Pages);
            Assert.Equal(RecogResultTypes.OcrResult, result.ResultType);
            Assert.Equal(new[] { "INVOICE", "4711" }, page.Lines.Single().Words.Select(p => p.Text));
            // The left should be about 60/1200 = 0.05, and the bottom should be near the baseline
            // at 170/300 ≈ 0.57, both with some margin for recognition.
            Assert.InRange(page.Lines[0].Left, 0.03, 0.07);
            Assert.InRange(page.Lines[0].Bottom, 0.5, 0.6);
        }

        [Fact]
        public void FullOcrRecognisesImageOnlyPdfPage()
        {
            byte[] image = File.ReadAllBytes(TextPng("scan.png", "RECEIPT 2024"));
            // The PNG is stretched over the top 200 points of the page (y 642 to 842). Its
            // baseline at 170/300 therefore maps to about 0.57 × 200 / 842 ≈ 0.135 from the page
            // top, and the tops of the capitals sit a little above that, inside 0.05 to 0.15.
            string pdf = Pdf("scan.pdf", b => b.AddPage(PageSize.A4).AddPng(image, new PdfRectangle(0, 642, 595, 842)));

            OcrPage page = Assert.Single(Ocr(pdf).Pages);

            Assert.Equal("RECEIPT 2024", page.Ocr);
            Assert.InRange(page.Lines[0].Top, 0.05, 0.15);
        }

        [Fact]
        public void MissingFileGivesRecognizerError()
        {
            // A path that was never written is expected to raise FileNotFoundException out of
            // PerformOcr.
            Assert.Throws<FileNotFoundException>(() => Ocr(Path.Combine(folder, "missing.pdf")));
        }

        [Fact]
        public void BarcodeGivesValueAndType()
        {
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.CODE_128, Options = { Width = 600, Height = 200, Margin = 20 } }.Write("ABC-12345");
            // The bitmap takes the writer's width and height in a four-byte-per-pixel format, so
            // copying the raw pixel array fills it exactly.
            var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888));
            System.Runtime.InteropServices.Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);

            OcrResult result = recognizer.PerformBarcode(Png("code.png", bitmap), new BarcodeSettings(), new List<int> { 1 }, null, null).Single();

            // The decoded barcode comes back as the only word of the only line on the page, typed
            // as OcrBarcode.
            var barcode = Assert.IsType<OcrBarcode>(result.Pages.Single().Lines.Single().Words.Single());
            Assert.Equal(("ABC-12345", "CODE_128"), (barcode.Text, barcode.BarcodeType));
        }

        [Fact]
        public void SearchablePdfHoldsImageWords()
        {
            // CreateSearchablePdf returns a PDF path. Reading its words back through PdfPig shows
            // that the recognised text is present as text in the PDF.
            string pdf = recognizer.CreateSearchablePdf(TextPng("page.png", "DELIVERY NOTE"), new OcrSettings());

            using PdfDocument document = PdfDocument.Open(pdf);
            Assert.Equal(new[] { "DELIVERY", "NOTE" }, document.GetPage(1).GetWords().Select(p => p.Text));
        }
    }
}
