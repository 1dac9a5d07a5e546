// Stand-in for Telerik UI for WPF, the document processing parts the project names: the fixed
// document and its pages (Telerik.Windows.Documents.Fixed.Model), the editor that draws images on a
// page (...Fixed.Model.Editing), the PDF format provider, which writes the pages with PDFsharp
// (...Fixed.FormatProviders.Pdf), and the HTML data provider that fills a rich text box with the
// HTML's paragraphs as plain text (Telerik.Windows.Documents.FormatProviders.Html).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedDocument
    {
        public Collection<RadFixedPage> Pages { get; } = new Collection<RadFixedPage>();
    }

    public class RadFixedPage
    {
        /// <summary>
        /// In device-independent pixels (1/96 inch).
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// The images drawn on the page: encoded image, its top left corner and its size.
        /// </summary>
        internal List<(byte[] Data, Rect Bounds)> Images { get; } = new List<(byte[] Data, Rect Bounds)>();
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing
{
    public class FixedContentEditor
    {
        private readonly RadFixedPage page;

        public FixedContentEditor(RadFixedPage page)
        {
            this.page = page;
        }

        /// <summary>
        /// Draws the image (PNG, JPEG or BMP) at the page's top left, at the size given.
        /// </summary>
        public void DrawImage(Stream stream, double width, double height)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            page.Images.Add((data.ToArray(), new Rect(0, 0, width, height)));
        }
    }
}

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        /// <summary>
        /// Writes a PDF page of the same size for each page, with the page's images on it.
        /// </summary>
        public void Export(RadFixedDocument document, Stream output)
        {
            // A fixed page measures in 1/96 inch, a PDF page in points (1/72 inch).
            const double points = 72.0 / 96;
            using (var pdf = new PdfDocument())
            {
                foreach (RadFixedPage page in document.Pages)
                {
                    PdfPage pdfPage = pdf.AddPage();
                    pdfPage.Width = XUnit.FromPoint(page.Size.Width * points);
                    pdfPage.Height = XUnit.FromPoint(page.Size.Height * points);
                    using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                        foreach ((byte[] data, Rect bounds) in page.Images)
                            using (XImage image = XImage.FromStream(new MemoryStream(data)))
                                graphics.DrawImage(image, bounds.X * points, bounds.Y * points, bounds.Width * points, bounds.Height * points);
                }
                pdf.Save(output, false);
            }
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlDataProvider : FrameworkElement
    {
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.Register(nameof(Html), typeof(string), typeof(HtmlDataProvider),
                new PropertyMetadata((d, e) => ((HtmlDataProvider)d).Fill()));

        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.Register(nameof(RichTextBox), typeof(RadRichTextBox), typeof(HtmlDataProvider),
                new PropertyMetadata((d, e) => ((HtmlDataProvider)d).Fill()));

        public string Html
        {
            get => (string)GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        public RadRichTextBox RichTextBox
        {
            get => (RadRichTextBox)GetValue(RichTextBoxProperty);
            set => SetValue(RichTextBoxProperty, value);
        }

        /// <summary>
        /// Puts the text of each of the HTML's paragraphs, without markup and with its entities
        /// decoded, into the rich text box's document as a paragraph of its own.
        /// </summary>
        private void Fill()
        {
            if (RichTextBox == null)
                return;
            var document = new FlowDocument();
            foreach (Match paragraph in Regex.Matches(Html ?? string.Empty, @"<p\b[^>]*>(.*?)</p>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                document.Blocks.Add(new Paragraph(new Run(WebUtility.HtmlDecode(Regex.Replace(paragraph.Groups[1].Value, "<[^>]*>", string.Empty)))));
            RichTextBox.Document = document;
        }
    }
}
