/*
 * Every word of a line shares the line's top. Result groups lines into pages by PageIndex.
 */
using CECommon.Structures;

namespace Brateria.Tests.VeltaRio
{
    /// <summary>
    /// Builds recognition results for the locator tests: words 0.02 high, 0.1 wide per 5 letters.
    /// </summary>
    internal static class OcrText
    {
        public static OcrLine Line(int page, double top, params (double Left, string Text)[] words)
        {
            var line = new OcrLine { PageIndex = page };
            // Width is the letter count divided by 50, so 'Invoice' is 0.14 wide. Words keep the
            // order they are given in.
            line.Words.AddRange(words.Select(p => new OcrWord { Text = p.Text, Left = p.Left, Top = top, Width = p.Text.Length / 50.0, Height = 0.02 }));
            return line;
        }

        /// <summary>
        /// Pages come out in the order in which their first line appears, and lines keep the order
        /// given.
        /// </summary>
        public static OcrResult Result(params OcrLine[] lines) => new OcrResult
        {
            Pages = lines.GroupBy(p => p.PageIndex).Select(p => new OcrPage { PageIndex = p.Key, Lines = p.ToList() }).ToList()
        };

        /// <summary>
        /// The stored file name is only a label, since no such file is written. The result sits on
        /// the document's only medium.
        /// </summary>
        public static WorkflowDocument Doc(OcrResult ocr) =>
            new WorkflowDocument { StoredFullName = "scan.pdf", Media = { new Medium { OcrResults = { ocr } } } };
    }
}
