/*
 * Print runs each annotation. It picks the output path and takes a per-document counter. It then
 * either opens the PDF and draws on the chosen pages, or decodes an image and draws on it once.
 * Last, it points the medium at the annotated copy. Box places the rectangle and DrawBorders fills
 * its edges, then the derived class's callback draws the text after rotation. Text fills
 * placeholders per page, and NextCounter reads and rewrites the counter file on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CEActAnnotations.Settings;
using CECommon.Structures;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SkiaSharp;

namespace CEActAnnotations
{
    /// <summary>
    /// Prints an annotation on the pages of a medium's file, a PDF (through PDFsharp) or an image
    /// (through SkiaSharp), into a copy in the temporary folder that becomes the medium's file.
    /// The text's placeholders {CEAnnotationCounter}, {CEAnnotationPageNumber},
    /// {CEAnnotationPageCount} and {CEAnnotationDate} are filled in.
    /// </summary>
    public abstract class BaseAnnotationPrinter
    {
        protected readonly IProgress<ProgressMessage> progress;
        protected readonly int processId;
        /// <summary>
        /// Checked before each PDF page, so a cancel stops between pages and leaves the medium's
        /// file name unchanged.
        /// </summary>
        protected readonly CancellationToken ct;

        protected BaseAnnotationPrinter(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// drawPdf and drawImage only draw the text; the box, borders and rotation are set up here
        /// before they are called.
        /// </summary>
        protected void Print(WorkflowDocument document, Medium medium, BaseAnnotationSettings settings, string annotationText, string counterFileName, AnnotationOutputData outputData,
            Action<XGraphics, XRect, string> drawPdf, Action<SKCanvas, SKRect, string> drawImage)
        {
            progress?.Report(new ProgressMessage("Annotating " + medium.FileName, processId));
            // Example: "scan.pdf" becomes scan_annotated.pdf in the temp folder, whatever folder
            // the source was in.
            string output = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(medium.FileName) + "_annotated" + Path.GetExtension(medium.FileName));
            // PerDocument raises the counter file once, before any page is opened, so every page
            // shows the same value; PerPage and None start from an empty string.
            string counter = settings.CounterOption == AnnotationCounterOptions.PerDocument ? NextCounter(document, settings, counterFileName) : "";
            if (Path.GetExtension(medium.FileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                PdfFontResolver.Register();
                using (PdfDocument pdf = PdfReader.Open(medium.FileName, PdfDocumentOpenMode.Modify))
                {
                    foreach (int index in Pages(settings, pdf.PageCount))
                    {
                        ct.ThrowIfCancellationRequested();
                        PdfPage page = pdf.Pages[index];
                        // The page count given for {CEAnnotationPageCount} is the whole PDF's, not
                        // the number of pages annotated.
                        string text = Text(document, settings, annotationText, counterFileName, index, pdf.PageCount, outputData, ref counter);
                        using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                        {
                            XRect box = Box(settings, page.Width.Point, page.Height.Point);
                            // Borders are drawn before the rotation is applied, so they follow the
                            // unrotated box.
                            DrawBorders(settings, box, (x, y, w, h) => gfx.DrawRectangle(XBrushes.Black, x, y, w, h));
                            gfx.RotateAtTransform(settings.Rotation, new XPoint(box.X + box.Width / 2, box.Y + box.Height / 2));
                            // For 90 and 270 the text rectangle keeps the box's centre but swaps
                            // width and height: box (100, 100, 200, 20) becomes (190, 10, 20,
                            // 200), which covers the original box again after a quarter turn about
                            // that centre.
                            drawPdf(gfx, settings.Rotation % 180 == 0 ? box : new XRect(box.X + (box.Width - box.Height) / 2, box.Y + (box.Height - box.Width) / 2, box.Height, box.Width), text);
                        }
                    }
                    pdf.Save(output);
                }
            }
            else
            {
                // An unreadable file makes Decode return null and ends here with an exception; an
                // image counts as page 1 of 1, so PageLocation has no effect.
                using (SKBitmap bitmap = SKBitmap.Decode(medium.FileName) ?? throw new Exception("File '" + medium.FileName + "' is no PDF and no image that can be read"))
                {
                    string text = Text(document, settings, annotationText, counterFileName, 0, 1, outputData, ref counter);
                    using (SKCanvas canvas = new SKCanvas(bitmap))
                    {
                        XRect box = Box(settings, bitmap.Width, bitmap.Height);
                        using (SKPaint black = new SKPaint { Color = SKColors.Black })
                            DrawBorders(settings, box, (x, y, w, h) => canvas.DrawRect((float)x, (float)y, (float)w, (float)h, black));
                        canvas.RotateDegrees(settings.Rotation, (float)(box.X + box.Width / 2), (float)(box.Y + box.Height / 2));
                        XRect inner = settings.Rotation % 180 == 0 ? box : new XRect(box.X + (box.Width - box.Height) / 2, box.Y + (box.Height - box.Width) / 2, box.Height, box.Width);
                        drawImage(canvas, new SKRect((float)inner.Left, (float)inner.Top, (float)inner.Right, (float)inner.Bottom), text);
                    }
                    // Only .jpg and .jpeg are encoded as JPEG at quality 95; every other extension
                    // is written as PNG data.
                    using (FileStream stream = File.Create(output))
                        bitmap.Encode(stream, Path.GetExtension(output).ToLowerInvariant() is ".jpg" or ".jpeg" ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, 95);
                }
            }
            // Set only after drawing succeeded; with PerPage it is the value printed on the last
            // page.
            outputData.CounterValue = counter;
            medium.FileName = output;
        }

        /// <summary>
        /// Text drawn in the box, black, at most as high as 70% of the box, aligned as given.
        /// </summary>
        protected static void DrawPdfText(XGraphics gfx, XRect box, string text, XStringFormat format)
        {
            gfx.DrawString(text ?? "", new XFont("Arial", Math.Max(1, box.Height * 0.7)), XBrushes.Black, box, format);
        }

        protected static void DrawImageText(SKCanvas canvas, SKRect box, string text, SKTextAlign align)
        {
            using (SKFont font = new SKFont(SKTypeface.Default, Math.Max(1, box.Height * 0.7f)))
            using (SKPaint paint = new SKPaint { Color = SKColors.Black, IsAntialias = true })
            {
                float x = align == SKTextAlign.Left ? box.Left : align == SKTextAlign.Right ? box.Right : box.MidX;
                // A baseline 0.35 of the font size below the middle roughly centres the glyphs: a
                // box 20 high gives size 14 and a baseline 4.9 below MidY.
                canvas.DrawText(text ?? "", x, box.MidY + font.Size * 0.35f, align, font, paint);
            }
        }

        /// <summary>
        /// Zero-based page indexes; AllPages, or any value other than the first two, gives every
        /// page.
        /// </summary>
        private static IEnumerable<int> Pages(BaseAnnotationSettings settings, int pageCount)
        {
            switch (settings.PageLocation)
            {
                case PageLocations.FirstPage:
                    return new[] { 0 };
                case PageLocations.LastPage:
                    return new[] { pageCount - 1 };
                default:
                    return Enumerable.Range(0, pageCount);
            }
        }

        /// <summary>
        /// Example: BottomRight on a 595 x 842 page, Width 200, Height 20, MarginRight 10, LocX 5,
        /// MarginBottom 10, LocY 0 gives x = 595 - 10 - 5 - 200 = 380 and y = 842 - 10 - 20 = 812,
        /// y counting down from the top.
        /// </summary>
        private static XRect Box(BaseAnnotationSettings settings, double pageWidth, double pageHeight)
        {
            bool left = settings.DocumentLocation == DocumentLocations.TopLeft || settings.DocumentLocation == DocumentLocations.BottomLeft;
            bool top = settings.DocumentLocation == DocumentLocations.TopLeft || settings.DocumentLocation == DocumentLocations.TopRight;
            double x = left ? settings.MarginLeft + settings.LocX : pageWidth - settings.MarginRight - settings.LocX - settings.Width;
            double y = top ? settings.MarginTop + settings.LocY : pageHeight - settings.MarginBottom - settings.LocY - settings.Height;
            return new XRect(x, y, settings.Width, settings.Height);
        }

        /// <summary>
        /// Each border is a filled strip inside the box along one edge; a BorderTop of 2 on a 200 x
        /// 20 box fills (x, y, 200, 2), and a width of 0 draws nothing visible.
        /// </summary>
        private static void DrawBorders(BaseAnnotationSettings settings, XRect box, Action<double, double, double, double> fill)
        {
            fill(box.Left, box.Top, box.Width, settings.BorderTop);
            fill(box.Left, box.Bottom - settings.BorderBottom, box.Width, settings.BorderBottom);
            fill(box.Left, box.Top, settings.BorderLeft, box.Height);
            fill(box.Right - settings.BorderRight, box.Top, settings.BorderRight, box.Height);
        }

        /// <summary>
        /// Called once per annotated page; outputData.AnnotationText is overwritten each time, so
        /// after Print it holds the last page's text.
        /// </summary>
        private string Text(WorkflowDocument document, BaseAnnotationSettings settings, string annotationText, string counterFileName, int pageIndex, int pageCount, AnnotationOutputData outputData, ref string counter)
        {
            // counter is passed by ref so that a value raised per page reaches the caller and ends
            // up in CounterValue.
            if (settings.CounterOption == AnnotationCounterOptions.PerPage)
                counter = NextCounter(document, settings, counterFileName);
            // Null text prints as empty; the date is today's, in the current culture's short
            // format.
            outputData.AnnotationText = (annotationText ?? "")
                .Replace("{CEAnnotationCounter}", counter)
                .Replace("{CEAnnotationPageNumber}", (pageIndex + 1).ToString())
                .Replace("{CEAnnotationPageCount}", pageCount.ToString())
                .Replace("{CEAnnotationDate}", DateTime.Now.ToShortDateString());
            return outputData.AnnotationText;
        }

        /// <summary>
        /// Raises the counter of the document's key in the counter file and returns it with
        /// leading zeros.
        /// </summary>
        private static string NextCounter(WorkflowDocument document, BaseAnnotationSettings settings, string counterFileName)
        {
            // A single counter, a null document or a missing field all use the empty key; field
            // names match case-insensitively.
            string key = settings.CounterFileType == CounterFileTypes.PerFieldValue
                ? document?.ImportFields.FirstOrDefault(p => string.Equals(p.Name, settings.CounterFileExtractionFieldName, StringComparison.OrdinalIgnoreCase))?.Value ?? ""
                : "";
            List<string> lines = File.Exists(counterFileName) ? File.ReadAllLines(counterFileName).ToList() : new List<string>();
            // Keys match the part before the first ';' exactly and case-sensitively; the first
            // matching line wins.
            int index = lines.FindIndex(p => p.Split(';')[0].Equals(key));
            if (index < 0 && !settings.CounterFileAddMissingKey)
                throw new Exception("Counter file '" + counterFileName + "' has no counter '" + key + "'");
            // A new key starts at 1; an existing line's second part must parse as an int, or
            // int.Parse throws.
            int value = index < 0 ? 1 : int.Parse(lines[index].Split(';')[1]) + 1;
            if (index < 0)
                lines.Add(key + ";" + value);
            else
                lines[index] = key + ";" + value;
            File.WriteAllLines(counterFileName, lines);
            // Example: line "A;41" is rewritten as "A;42" and, with a minimum length of 4, "0042"
            // is returned; longer values are not cut.
            return value.ToString().PadLeft(settings.CounterFileMinValueLength, '0');
        }
    }
}
