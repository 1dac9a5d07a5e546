using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CEActRecognition.Settings;
using CECommon.Imaging;
using CECommon.Interfaces;
using CECommon.Structures;
using SkiaSharp;

namespace CEActRecognition.Engines
{
    /// <summary>
    /// Reads the zones of a zone template on documents, with the Recognizer: a text zone gets the
    /// words inside it, a check box zone the part of it that is dark (marked from 20 percent on), a
    /// group zone the joined values of its zones. Registration zones place the page: the zones
    /// move by the mean offset between where their texts are found and where the template has
    /// them. Regions are in percent of the page; a registration point's position is in pixels.
    /// </summary>
    public class ZoneEngineAbbyy
    {
        private const double MarkedFillPerc = 20;

        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public ZoneEngineAbbyy(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// Adds to each field's Results a list of values for each document, read on the first page
        /// the region's pages name.
        /// </summary>
        public void PerformZoneRecog(List<WorkflowDocument> documents, List<IZoneLocatorItem> fields, List<IZoneLocatorRegField> registrationFields, OcrSettings ocrSettings, IDocumentProcess docProcess, Region region)
        {
            foreach (WorkflowDocument document in documents)
            {
                int pageNumber = int.TryParse(region?.SearchablePages?.Split('-', ',')[0], out int first) ? first : 1;
                OcrPage page = Recognize(document.StoredFullName, pageNumber, ocrSettings, docProcess, document);
                List<(double X, double Y)> offsets = registrationFields.Select(p => (Field: p, Found: Find(page, p.Pattern)))
                    .Where(p => p.Found != null).Select(p => (p.Found.Left * 100 - p.Field.PositionX, p.Found.Top * 100 - p.Field.PositionY)).ToList();
                (double x, double y) = offsets.Any() ? (offsets.Average(p => p.X), offsets.Average(p => p.Y)) : (0, 0);
                SKBitmap image = null;
                try
                {
                    foreach (IZoneLocatorItem field in fields)
                    {
                        ct.ThrowIfCancellationRequested();
                        Region zone = new Region { LocX = field.Region.LocX + x, LocY = field.Region.LocY + y, Width = field.Region.Width, Height = field.Region.Height };
                        List<OcrLine> lines = page.Lines.Select(p => new OcrLine { PageIndex = p.PageIndex, Words = p.Words.Where(w => Inside(w, zone)).ToList() }).Where(p => p.Words.Any()).ToList();
                        List<IAlternative> values;
                        if (field is IZoneLocatorGroupField group)
                            values = new List<IAlternative> { new Alternative { Value = string.Join(group.ConcatSeparator, group.FieldIds.Select(id => fields.FirstOrDefault(p => p.Id == id)?.Results.LastOrDefault()?.FirstOrDefault()?.Value)), Confidence = 100 } };
                        else if (field is IZoneLocatorOmrField omr)
                        {
                            image ??= Image(document.StoredFullName, pageNumber);
                            double fill = Fill(image, zone);
                            values = new List<IAlternative> { new Alternative { Value = fill >= MarkedFillPerc ? omr.ReturnValueTrue : omr.ReturnValueFalse, OmrFillPerc = fill, Confidence = 100 } };
                        }
                        else
                            values = lines.Where(p => !(field is IZoneLocatorTextField text) || string.IsNullOrEmpty(text.Pattern) || Regex.IsMatch(p.Text, text.Pattern))
                                .Select(p => (IAlternative)new Alternative { Value = p.Text, Line = p, Confidence = 100, FileNameFull = document.StoredFullName }).ToList();
                        field.Results.Add(values);
                    }
                }
                finally
                {
                    image?.Dispose();
                }
            }
        }

        /// <summary>
        /// Where the registration zone's text is on the image (in pixels of the image), and what
        /// was read there; null when it is not found.
        /// </summary>
        public Tuple<Region, string> GetRegistrationPointPosition(string imageFile, IZoneLocatorRegField field)
        {
            OcrPage page = Recognize(imageFile, 1, null, null, new WorkflowDocument(Path.GetFileName(imageFile), imageFile));
            OcrLine found = Find(page, field.Pattern);
            if (found == null)
                return Tuple.Create((Region)null, "");
            using SKBitmap image = Image(imageFile, 1);
            return Tuple.Create(new Region { LocX = found.Left * image.Width, LocY = found.Top * image.Height, Width = found.Width * image.Width, Height = found.Height * image.Height }, found.Text);
        }

        private OcrPage Recognize(string fileName, int pageNumber, OcrSettings settings, IDocumentProcess docProcess, WorkflowDocument document)
        {
            return new Recognizer(progress, processId, ct).PerformOcr(fileName, settings ?? new OcrSettings(), new List<int> { pageNumber }, docProcess, document, true).First().Pages.FirstOrDefault() ?? new OcrPage();
        }

        private static OcrLine Find(OcrPage page, string pattern)
        {
            return string.IsNullOrEmpty(pattern) ? null : page.Lines.FirstOrDefault(p => Regex.IsMatch(p.Text, pattern, RegexOptions.IgnoreCase));
        }

        private static bool Inside(OcrWord word, Region zone)
        {
            return word.Left >= zone.LocX / 100 && word.Top >= zone.LocY / 100 && word.Left + word.Width <= (zone.LocX + zone.Width) / 100 && word.Top + word.Height <= (zone.LocY + zone.Height) / 100;
        }

        /// <summary>
        /// The image file, or the page (one-based) of a PDF rendered, as a bitmap.
        /// </summary>
        internal static SKBitmap Image(string fileName, int pageNumber)
        {
            if (!fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                return SKBitmap.Decode(fileName);
            DirectoryInfo temp = Directory.CreateTempSubdirectory("zone");
            try
            {
                return SKBitmap.Decode(PdfPageRenderer.RenderPage(fileName, pageNumber, temp.FullName));
            }
            finally
            {
                temp.Delete(true);
            }
        }

        /// <summary>
        /// Percent of the zone's pixels that are dark.
        /// </summary>
        private static double Fill(SKBitmap image, Region zone)
        {
            int left = (int)(image.Width * zone.LocX / 100), top = (int)(image.Height * zone.LocY / 100);
            int right = Math.Min(image.Width, left + (int)(image.Width * zone.Width / 100)), bottom = Math.Min(image.Height, top + (int)(image.Height * zone.Height / 100));
            int dark = 0, all = 0;
            for (int y = Math.Max(top, 0); y < bottom; y++)
                for (int x = Math.Max(left, 0); x < right; x++, all++)
                {
                    SKColor color = image.GetPixel(x, y);
                    if (color.Red + color.Green + color.Blue < 3 * 128)
                        dark++;
                }
            return all == 0 ? 0 : dark * 100.0 / all;
        }
    }
}
