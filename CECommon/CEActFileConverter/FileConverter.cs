using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Aspose.Email;
using CEActFileConverter.Settings;
using CECommon.Enums;
using CECommon.Imaging;
using CECommon.Structures;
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
        /// of image and PDF files.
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

            ConversionFormats target = settings.GetConvertTypeSettings(format).ConversionFormat;
            if (target == ConversionFormats.NONE)
                return (new List<string> { fileName }, false);
            this.progress?.Report(new ProgressMessage("Converting " + fileName + " to " + target, this.processId));
            string output = Path.Combine(Directory.CreateTempSubdirectory("convert").FullName, Path.GetFileNameWithoutExtension(fileName));
            List<string> files = new List<string>();
            switch (target)
            {
                case ConversionFormats.PDF:
                    files.Add(output + ".pdf");
                    if (format == SupportedFileFormats.PDF)
                        File.Copy(fileName, files[0]);
                    else if (format == SupportedFileFormats.TXT || format == SupportedFileFormats.XML)
                        File.WriteAllBytes(files[0], TextToPdf(File.ReadAllLines(fileName)));
                    else
                        File.WriteAllBytes(files[0], ImagesToPdf(ReadPages(fileName, format)));
                    break;
                case ConversionFormats.TIF:
                    files.Add(output + ".tif");
                    using (MagickImageCollection pages = ReadPages(fileName, format))
                        pages.Write(files[0], MagickFormat.Tiff);
                    break;
                case ConversionFormats.JPG:
                    using (MagickImageCollection pages = ReadPages(fileName, format))
                    {
                        for (int i = 0; i < pages.Count; i++)
                        {
                            files.Add(pages.Count == 1 ? output + ".jpg" : output + "_" + (i + 1) + ".jpg");
                            pages[i].Write(files[i], MagickFormat.Jpeg);
                        }
                    }
                    break;
                default:
                    throw new NotSupportedException("Conversion to " + target + " is not available here: " + fileName);
            }
            return (files, true);
        }

        /// <summary>
        /// The pages of an image file, or of a PDF rendered page by page.
        /// </summary>
        private MagickImageCollection ReadPages(string fileName, SupportedFileFormats format)
        {
            if (format != SupportedFileFormats.PDF)
            {
                if (!new[] { SupportedFileFormats.JPG, SupportedFileFormats.JPEG, SupportedFileFormats.PNG, SupportedFileFormats.BMP, SupportedFileFormats.GIF, SupportedFileFormats.TIF, SupportedFileFormats.TIFF }.Contains(format))
                    throw new NotSupportedException("Conversion of " + format + " files is not available here: " + fileName);
                return new MagickImageCollection(fileName);
            }

            MagickImageCollection pages = new MagickImageCollection();
            string folder = Directory.CreateTempSubdirectory("convert").FullName;
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(fileName))
            {
                for (int page = 1; page <= pdf.NumberOfPages; page++)
                {
                    this.ct.ThrowIfCancellationRequested();
                    pages.Add(new MagickImage(PdfPageRenderer.RenderPage(fileName, page, folder)));
                }
            }
            return pages;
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
            DirectoryInfo temp = Directory.CreateTempSubdirectory("viewer");
            try
            {
                string image = fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? CECommon.Imaging.PdfPageRenderer.RenderPage(fileName, pageNumber, temp.FullName) : fileName;
                using (SkiaSharp.SKBitmap bitmap = SkiaSharp.SKBitmap.Decode(image))
                using (FileStream output = File.Create(jpegFile))
                {
                    bitmap.Encode(output, SkiaSharp.SKEncodedImageFormat.Jpeg, 90);
                }
            }
            finally
            {
                temp.Delete(true);
            }
        }
    }
}
