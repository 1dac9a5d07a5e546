using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CEActRecognition.Settings;
using CECommon.Ext;
using CECommon.Imaging;
using CECommon.Interfaces;
using CECommon.Structures;
using SkiaSharp;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.PageSegmenter;
using ZXing;

namespace CEActRecognition
{
    /// <summary>
    /// Recognises the text and barcodes of a file. A PDF page's text layer is read with PdfPig;
    /// images and PDF pages without text go through tesseract; barcodes are read with ZXing.
    /// Pages are one-based page numbers; null reads every page.
    /// </summary>
    public class Recognizer
    {
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public Recognizer(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// Returns one result for the file with a page for each page read. With useTextLayer a
        /// PDF page that holds text gives the words of its text layer; other pages are recognised.
        /// </summary>
        public List<OcrResult> PerformOcr(string fileName, OcrSettings settings, List<int> pages, IDocumentProcess docProcess, WorkflowDocument document, bool useTextLayer)
        {
            this.Start("Performing OCR: ", fileName);
            OcrResult result = new OcrResult { ResultType = RecogResultTypes.OcrResult, ProfileId = settings.Id };
            if (!IsPdf(fileName))
            {
                result.Pages.AddRange(ReadImage(fileName, 0).Where(p => pages == null || pages.Contains(p.PageIndex + 1)));
                return new List<OcrResult> { result };
            }

            DirectoryInfo temp = Directory.CreateTempSubdirectory("ocr");
            try
            {
                using (PdfDocument pdf = PdfDocument.Open(fileName))
                {
                    foreach (int pageNumber in pages ?? Enumerable.Range(1, pdf.NumberOfPages).ToList())
                    {
                        this.ct.ThrowIfCancellationRequested();
                        Page page = pdf.GetPage(pageNumber);
                        result.Pages.AddRange(useTextLayer && page.Letters.Count > 0
                            ? new List<OcrPage> { ReadTextLayer(page, pageNumber - 1) }
                            : ReadImage(PdfPageRenderer.RenderPage(fileName, pageNumber, temp.FullName), pageNumber - 1));
                    }
                }
            }
            finally
            {
                temp.Delete(true);
            }
            return new List<OcrResult> { result };
        }

        /// <summary>
        /// Returns one result for the file whose lines each hold one barcode found (value and type).
        /// </summary>
        public List<OcrResult> PerformBarcode(string fileName, BarcodeSettings settings, List<int> pages, IDocumentProcess docProcess, WorkflowDocument document)
        {
            this.Start("Reading barcodes: ", fileName);
            BarcodeReaderGeneric reader = new BarcodeReaderGeneric { AutoRotate = true };
            reader.Options.TryHarder = true;
            if (settings.BarcodeEngineSettings.Types.Any())
                reader.Options.PossibleFormats = settings.BarcodeEngineSettings.Types.Select(p => Enum.Parse<BarcodeFormat>(p, true)).ToList();

            OcrResult result = new OcrResult { ResultType = RecogResultTypes.Barcode };
            if (!IsPdf(fileName))
            {
                if (pages == null || pages.Contains(1))
                    result.Pages.Add(ReadBarcodes(reader, fileName, 0));
                return new List<OcrResult> { result };
            }

            DirectoryInfo temp = Directory.CreateTempSubdirectory("ocr");
            try
            {
                using (PdfDocument pdf = PdfDocument.Open(fileName))
                {
                    foreach (int pageNumber in pages ?? Enumerable.Range(1, pdf.NumberOfPages).ToList())
                    {
                        this.ct.ThrowIfCancellationRequested();
                        result.Pages.Add(ReadBarcodes(reader, PdfPageRenderer.RenderPage(fileName, pageNumber, temp.FullName), pageNumber - 1));
                    }
                }
            }
            finally
            {
                temp.Delete(true);
            }
            return new List<OcrResult> { result };
        }

        /// <summary>
        /// Writes the file's pages as images with their recognised text beneath them into
        /// file + ".pdf" and returns that path.
        /// </summary>
        public string CreateSearchablePdf(string fileName, OcrSettings settings)
        {
            this.Start("Creating searchable PDF: ", fileName);
            DirectoryInfo temp = Directory.CreateTempSubdirectory("ocr");
            try
            {
                string input = fileName;
                if (IsPdf(fileName))
                {
                    // tesseract takes a text file listing the page images as one multi-page input.
                    using (PdfDocument pdf = PdfDocument.Open(fileName))
                    {
                        input = Path.Combine(temp.FullName, "pages.txt");
                        File.WriteAllLines(input, Enumerable.Range(1, pdf.NumberOfPages).Select(p => PdfPageRenderer.RenderPage(fileName, p, temp.FullName)));
                    }
                }
                ExternalTool.Run("tesseract", input, fileName, "-l", "eng", "pdf");
            }
            finally
            {
                temp.Delete(true);
            }
            return fileName + ".pdf";
        }

        private void Start(string message, string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File to recognise not found: " + fileName, fileName);
            this.progress?.Report(new ProgressMessage(message + fileName, this.processId));
        }

        private static bool IsPdf(string fileName)
        {
            return Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Words of a PDF page's text layer, grouped into lines. PDF positions count from the
        /// bottom left corner in points; they become fractions from the top left corner.
        /// </summary>
        private static OcrPage ReadTextLayer(Page page, int pageIndex)
        {
            OcrPage ocrPage = new OcrPage { PageIndex = pageIndex };
            foreach (var textLine in DocstrumBoundingBoxes.Instance.GetBlocks(page.GetWords()).SelectMany(p => p.TextLines))
            {
                OcrLine line = new OcrLine { PageIndex = pageIndex };
                line.Words.AddRange(textLine.Words.Select(w => new OcrWord
                {
                    Text = w.Text,
                    Left = w.BoundingBox.Left / page.Width,
                    Top = (page.Height - w.BoundingBox.Top) / page.Height,
                    Width = w.BoundingBox.Width / page.Width,
                    Height = w.BoundingBox.Height / page.Height
                }));
                ocrPage.Lines.Add(line);
            }
            ocrPage.Ocr = string.Join(Environment.NewLine, ocrPage.Lines.Select(p => p.Text));
            return ocrPage;
        }

        /// <summary>
        /// Recognises an image with tesseract, whose TSV output gives a row per page (level 1),
        /// line (level 4) and word (level 5) with its box in pixels. A multi-page image gives a
        /// page for each of its pages, counted from firstPageIndex.
        /// </summary>
        private static List<OcrPage> ReadImage(string imageFile, int firstPageIndex)
        {
            List<OcrPage> pages = new List<OcrPage>();
            double pageWidth = 1, pageHeight = 1;
            foreach (string row in ExternalTool.Run("tesseract", imageFile, "stdout", "-l", "eng", "tsv").Split('\n').Skip(1))
            {
                string[] cells = row.TrimEnd('\r').Split('\t');
                if (cells.Length < 12)
                    continue;
                int[] box = cells.Skip(6).Take(4).Select(p => int.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                switch (cells[0])
                {
                    case "1":
                        pageWidth = box[2];
                        pageHeight = box[3];
                        pages.Add(new OcrPage { PageIndex = firstPageIndex + int.Parse(cells[1], CultureInfo.InvariantCulture) - 1 });
                        break;
                    case "4":
                        pages.Last().Lines.Add(new OcrLine { PageIndex = pages.Last().PageIndex });
                        break;
                    case "5":
                        if (!string.IsNullOrWhiteSpace(cells[11]))
                            pages.Last().Lines.Last().Words.Add(new OcrWord { Text = cells[11], Left = box[0] / pageWidth, Top = box[1] / pageHeight, Width = box[2] / pageWidth, Height = box[3] / pageHeight });
                        break;
                }
            }
            foreach (OcrPage page in pages)
            {
                page.Lines.RemoveAll(p => !p.Words.Any());
                page.Ocr = string.Join(Environment.NewLine, page.Lines.Select(p => p.Text));
            }
            return pages;
        }

        /// <summary>
        /// Reads every barcode of an image; positions come from the points ZXing found.
        /// </summary>
        private static OcrPage ReadBarcodes(BarcodeReaderGeneric reader, string imageFile, int pageIndex)
        {
            OcrPage page = new OcrPage { PageIndex = pageIndex };
            using (SKCodec codec = SKCodec.Create(imageFile))
            using (SKBitmap bitmap = SKBitmap.Decode(codec, codec.Info.WithColorType(SKColorType.Bgra8888)))
            {
                LuminanceSource source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
                foreach (Result found in reader.DecodeMultiple(source) ?? Array.Empty<Result>())
                {
                    float left = found.ResultPoints.Min(p => p.X), top = found.ResultPoints.Min(p => p.Y);
                    OcrLine line = new OcrLine { PageIndex = pageIndex };
                    line.Words.Add(new OcrBarcode
                    {
                        Text = found.Text,
                        BarcodeType = found.BarcodeFormat.ToString(),
                        Left = left / bitmap.Width,
                        Top = top / bitmap.Height,
                        Width = (found.ResultPoints.Max(p => p.X) - left) / bitmap.Width,
                        Height = (found.ResultPoints.Max(p => p.Y) - top) / bitmap.Height
                    });
                    page.Lines.Add(line);
                }
            }
            page.Ocr = string.Join(Environment.NewLine, page.Lines.Select(p => p.Text));
            return page;
        }
    }
}
