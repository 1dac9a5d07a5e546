using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Aspose.Email;
using CEActFileConverter.Settings;
using CEActImageCleanup;
using CEActImageCleanup.Settings;
using CEActRecognition;
using CEActRecognition.Settings;
using CECommon.Enums;
using CECommon.Imaging;
using CECommon.Structures;
using CEScripting;
using ExcelDataReader;
using ImageMagick;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace CEActFileConverter
{
    /// <summary>
    /// Converts files and mail bodies into files of the document.
    /// </summary>
    public class FileConverter
    {
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public FileConverter(IProgress<ProgressMessage> progress, int processId = 0, CancellationToken ct = default)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// Writes the body of the message as Body.html in outputPath and returns the files written.
        /// A plain-text body is HTML-encoded into a pre block. With withMessageHeader the header
        /// (From, Sent, To, Cc, Subject) goes at the start of the body. The settings choose no
        /// format for a mail body, so the body stays HTML.
        /// </summary>
        public List<string> ConvertHtmlBody(MailMessage message, string outputPath, ConvertSettings settings, bool withMessageHeader)
        {
            this.ct.ThrowIfCancellationRequested();
            string html = message.IsBodyHtml ? message.HtmlBody : "<pre>" + WebUtility.HtmlEncode(message.Body) + "</pre>";
            if (withMessageHeader)
            {
                // After the body tag where there is one, so that the header stays inside the page.
                Match body = Regex.Match(html, "<body[^>]*>", RegexOptions.IgnoreCase);
                html = html.Insert(body.Success ? body.Index + body.Length : 0, Header(message));
            }

            Directory.CreateDirectory(outputPath);
            string fileName = Path.Combine(outputPath, "Body.html");
            // UTF-8 with a byte order mark, which a browser prefers to a charset the body names.
            File.WriteAllText(fileName, html, Encoding.UTF8);
            this.progress?.Report(new ProgressMessage("Message body written: " + fileName, this.processId, ProgressTypes.Message));
            return new List<string> { fileName };
        }

        /// <summary>
        /// Converts the file as the profile says for its format (by file extension) into a new
        /// folder and returns the files written and true; a file the profile does not convert
        /// comes back as it is with false (or, when the profile says so for a format it does not
        /// name, throws). PDF is made of text, image and PDF files; TIFF and JPEG (a file a page)
        /// of image and PDF files, their pages cleaned up and compressed with the profiles the
        /// target links; a linked PDF export profile makes the PDF searchable. CSV is made of
        /// workbooks; SCRIPT runs the target's script of the folder Conversion, whose method
        /// List&lt;string&gt; Convert(string fileName, string outputFolder) returns the files it wrote.
        /// </summary>
        public (List<string>, bool) ConvertFile(string fileName, ConvertSettings settings, WorkflowDocument document)
        {
            this.ct.ThrowIfCancellationRequested();
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File to convert not found: " + fileName, fileName);
            if (!Enum.TryParse(Path.GetExtension(fileName).TrimStart('.'), true, out SupportedFileFormats format))
                format = SupportedFileFormats.UnsupportedFileFormats;
            if (!settings.SelectedFileFormats.Contains(format))
            {
                if (settings.UnsupportedContentLogic == UnsupportedContentLogics.Error)
                    throw new NotSupportedException("The conversion profile '" + settings.Name + "' does not convert " + format + " files: " + fileName);
                return (new List<string> { fileName }, false);
            }

            ConvertTypeSettings typeSettings = settings.GetConvertTypeSettings(format);
            ConversionFormats target = typeSettings.ConversionFormat;
            if (target == ConversionFormats.NONE)
                return (new List<string> { fileName }, false);
            this.progress?.Report(new ProgressMessage("Converting " + fileName + " to " + target, this.processId));
            string output = Path.Combine(Directory.CreateTempSubdirectory("convert").FullName, Path.GetFileNameWithoutExtension(fileName));
            List<string> files = new List<string>();
            switch (target)
            {
                case ConversionFormats.PDF:
                    files.Add(output + ".pdf");
                    if (format == SupportedFileFormats.PDF && typeSettings.PdfSettings.ImageCleanupSettings == null)
                        File.Copy(fileName, files[0]);
                    else if (format == SupportedFileFormats.TXT || format == SupportedFileFormats.XML)
                        File.WriteAllBytes(files[0], TextToPdf(File.ReadAllLines(fileName)));
                    else
                        File.WriteAllBytes(files[0], ImagesToPdf(ReadPages(fileName, format, typeSettings.PdfSettings)));
                    if (typeSettings.PdfSettings.PdfExportSettings is PdfExportSettings export)
                        File.Move(new Recognizer(this.progress, this.processId, this.ct).CreateSearchablePdf(files[0], export.PdfExportTypeSettings.OcrSettings as OcrSettings), files[0], true);
                    break;
                case ConversionFormats.TIF:
                    files.Add(output + ".tif");
                    using (MagickImageCollection pages = ReadPages(fileName, format, typeSettings.TifSettings))
                        pages.Write(files[0], MagickFormat.Tiff);
                    break;
                case ConversionFormats.JPG:
                    using (MagickImageCollection pages = ReadPages(fileName, format, typeSettings.JpegSettings))
                    {
                        for (int i = 0; i < pages.Count; i++)
                        {
                            files.Add(pages.Count == 1 ? output + ".jpg" : output + "_" + (i + 1) + ".jpg");
                            pages[i].Write(files[i], MagickFormat.Jpeg);
                        }
                    }
                    break;
                case ConversionFormats.CSV:
                    files.AddRange(SheetsToText(fileName, format, output, typeSettings.CsvSettings));
                    break;
                case ConversionFormats.SCRIPT:
                    object script = Scripting.CreateInstance(typeSettings.ScriptSettings.ScriptClass, ScriptTypes.Conversion.ToString());
                    files.AddRange((List<string>)script.GetType().GetMethod("Convert", new[] { typeof(string), typeof(string) }).Invoke(script, new object[] { fileName, Path.GetDirectoryName(output) }));
                    break;
            }
            return (files, true);
        }

        /// <summary>
        /// The pages of an image file, or of a PDF rendered page by page, cleaned up by the
        /// target's image cleanup profile and set to the compression of its compression profile.
        /// </summary>
        private MagickImageCollection ReadPages(string fileName, SupportedFileFormats format, TypeSettings target)
        {
            List<string> files = new List<string> { fileName };
            if (format != SupportedFileFormats.PDF)
            {
                if (!new[] { SupportedFileFormats.JPG, SupportedFileFormats.JPEG, SupportedFileFormats.PNG, SupportedFileFormats.BMP, SupportedFileFormats.GIF, SupportedFileFormats.TIF, SupportedFileFormats.TIFF }.Contains(format))
                    throw new NotSupportedException("Conversion of " + format + " files is not available here: " + fileName);
            }
            else
            {
                files.Clear();
                string folder = Directory.CreateTempSubdirectory("convert").FullName;
                for (int page = 1, count = GetPdfPageCount(fileName); page <= count; page++)
                {
                    this.ct.ThrowIfCancellationRequested();
                    files.Add(PdfPageRenderer.RenderPage(fileName, page, folder));
                }
            }

            if (target.ImageCleanupSettings is CleanupSettings cleanup)
                files = new ImageCleaner(this.progress, this.processId, this.ct).PerformCleanup(files, cleanup);
            MagickImageCollection pages = new MagickImageCollection();
            files.ForEach(p => pages.AddRange(p));
            if (target.CompressionSettings is BaseCompressionSettings compression)
            {
                // One compression for all pages, as a TIFF's pages are written with the first one's:
                // black and white when every page is grey of at most two shades (a reader gives a
                // 1-bit image as grey).
                bool mono = pages.All(p => p.TotalColors <= 2 && p.DetermineColorType() is ColorType.Bilevel or ColorType.Grayscale);
                foreach (IMagickImage<byte> page in pages)
                {
                    page.Quality = (uint)(mono ? compression.CompressionSettingsMono.Quality : compression.CompressionSettingsColor.Quality);
                    page.Settings.Compression = mono
                        ? compression.CompressionSettingsMono.CompressionTypeImage switch { CompressionSettingsMono.CompressionTypesMonoImage.Group4 => CompressionMethod.Group4, CompressionSettingsMono.CompressionTypesMonoImage.Lzw => CompressionMethod.LZW, _ => CompressionMethod.NoCompression }
                        : compression.CompressionSettingsColor.CompressionTypeImage switch { CompressionSettingsColor.CompressionTypesColorImage.Jpeg => CompressionMethod.JPEG, CompressionSettingsColor.CompressionTypesColorImage.Lzw => CompressionMethod.LZW, CompressionSettingsColor.CompressionTypesColorImage.Zip => CompressionMethod.Zip, _ => CompressionMethod.NoCompression };
                }
            }
            return pages;
        }

        /// <summary>
        /// The sheets of a workbook as lines of cells joined by the separator, into a .csv or .txt
        /// file (the settings' format) a sheet, or one file of all sheets when they are merged. A
        /// cell holding the separator, a quote or a line break is quoted.
        /// </summary>
        private static List<string> SheetsToText(string fileName, SupportedFileFormats format, string output, CsvSettings settings)
        {
            if (!new[] { SupportedFileFormats.XLS, SupportedFileFormats.XLSX, SupportedFileFormats.XLSM }.Contains(format))
                throw new NotSupportedException("Conversion of " + format + " files to CSV is not available here: " + fileName);
            // Code pages of the binary XLS format.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            string separator = settings.ExcelTxtSeparator ?? "";
            List<(string Sheet, string Line)> lines = new List<(string, string)>();
            using (FileStream stream = File.OpenRead(fileName))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    while (reader.Read())
                    {
                        lines.Add((reader.Name, string.Join(separator, Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture))
                            .Select(p => (separator != "" && p.Contains(separator)) || p.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0 ? "\"" + p.Replace("\"", "\"\"") + "\"" : p))));
                    }
                } while (reader.NextResult());
            }

            string extension = "." + settings.ExcelConversionFormat.ToString().ToLowerInvariant();
            List<string> files = new List<string>();
            foreach (var sheet in lines.GroupBy(p => settings.ExcelMergeSheets ? "" : "_" + p.Sheet))
            {
                files.Add(output + sheet.Key + extension);
                File.WriteAllLines(files.Last(), sheet.Select(p => p.Line));
            }
            return files;
        }

        /// <summary>
        /// A4 pages of 60 lines of 10 pt Helvetica; longer lines are wrapped at 95 characters.
        /// Characters the font cannot show become '?'.
        /// </summary>
        private static byte[] TextToPdf(string[] lines)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            List<string> wrapped = lines
                .Select(p => new string(p.Replace("\t", "    ").Select(c => c < 32 || (c >= 127 && c < 160) || c > 255 ? '?' : c).ToArray()))
                .SelectMany(p => Enumerable.Range(0, Math.Max(1, (p.Length + 94) / 95)).Select(i => p.Substring(i * 95, Math.Min(95, p.Length - i * 95))))
                .ToList();
            for (int first = 0; first == 0 || first < wrapped.Count; first += 60)
            {
                PdfPageBuilder page = builder.AddPage(PageSize.A4);
                for (int i = first; i < Math.Min(first + 60, wrapped.Count); i++)
                    page.AddText(wrapped[i], 10, new PdfPoint(40, 800 - (i - first) * 12.5), font);
            }
            return builder.Build();
        }

        /// <summary>
        /// A page for each image, of the image's size at its resolution (72 dpi when it has none).
        /// </summary>
        private static byte[] ImagesToPdf(MagickImageCollection images)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            using (images)
            {
                foreach (IMagickImage<byte> image in images)
                {
                    double dpi = image.Density.ChangeUnits(DensityUnit.PixelsPerInch).X;
                    double scale = 72 / (dpi > 0 ? dpi : 72);
                    PdfPageBuilder page = builder.AddPage(image.Width * scale, image.Height * scale);
                    page.AddPng(image.ToByteArray(MagickFormat.Png), new PdfRectangle(0, 0, image.Width * scale, image.Height * scale));
                }
            }
            return builder.Build();
        }

        private static string Header(MailMessage message)
        {
            var header = new StringBuilder("<p>");
            foreach ((string name, object value) in new (string, object)[]
                     {
                         ("From", message.From), ("Sent", message.Date), ("To", message.To), ("Cc", message.CC),
                         ("Subject", message.Subject)
                     })
            {
                header.Append("<b>" + name + ":</b> " + WebUtility.HtmlEncode(value?.ToString()) + "<br/>");
            }

            return header.Append("</p><hr/>").ToString();
        }
    
        /// <summary>
        /// Number of pages of a PDF file.
        /// </summary>
        public int GetPdfPageCount(string fileName)
        {
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(fileName))
            {
                return pdf.NumberOfPages;
            }
        }

        /// <summary>
        /// Writes a page (one-based) of a PDF or image file as the JPEG a document viewer shows.
        /// </summary>
        public void GenerateDocViewerJpeg(string fileName, string jpegFile, int pageNumber)
        {
            using (SkiaSharp.SKBitmap bitmap = CEActRecognition.Engines.ZoneEngineAbbyy.Image(fileName, pageNumber))
            using (FileStream output = File.Create(jpegFile))
            {
                bitmap.Encode(output, SkiaSharp.SKEncodedImageFormat.Jpeg, 90);
            }
        }
    }
}
