using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// One recognised page. PageIndex is zero-based.
    /// </summary>
    public class OcrPage
    {
        public int PageIndex { get; set; }

        public List<OcrLine> Lines { get; set; } = new List<OcrLine>();

        /// <summary>
        /// The recognised text of the page, one line a row.
        /// </summary>
        public string Ocr { get; set; }

        /// <summary>
        /// Text that was already in the file, where it was read rather than recognised.
        /// </summary>
        public string PlainText { get; set; }
    }
}
