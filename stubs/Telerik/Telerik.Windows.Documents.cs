// Stand-in for Telerik UI for WPF, the document processing parts the project names: the fixed
// document and its pages (Telerik.Windows.Documents.Fixed.Model), the PDF format provider
// (...Fixed.FormatProviders.Pdf) and the HTML data provider of the rich text box
// (Telerik.Windows.Documents.FormatProviders.Html).
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedDocument
    {
        public Collection<RadFixedPage> Pages { get; } = new Collection<RadFixedPage>();
    }

    public class RadFixedPage
    {
        public Size Size { get; set; }
    }
}

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        /// <summary>
        /// Writing PDF is the real library's work: the stand-in throws.
        /// </summary>
        public void Export(RadFixedDocument document, Stream output) =>
            throw new NotSupportedException("PDF export of a fixed document needs Telerik Document Processing, which the stand-in does not provide.");
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlDataProvider : FrameworkElement
    {
    }
}
