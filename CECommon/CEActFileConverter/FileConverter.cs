using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Aspose.Email;
using CEActFileConverter.Settings;
using CECommon.Structures;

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

        public FileConverter(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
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
