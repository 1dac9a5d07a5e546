using System.Collections.Generic;
using System.Linq;
using CECommon.Structures;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.DocumentLayoutAnalysis.PageSegmenter;
using UglyToad.PdfPig.DocumentLayoutAnalysis.WordExtractor;

namespace VeltaRio
{
    /// <summary>
    /// Reads the text layer of PDF files.
    /// </summary>
    public class PdfReader
    {
        /// <summary>
        /// True when a page holds both images and text, as a scan with a text layer does.
        /// </summary>
        public bool IsPdfImageAndText(string fileName)
        {
            using (PdfDocument pdf = PdfDocument.Open(fileName))
            {
                return pdf.GetPages().Any(p => p.Letters.Count > 0 && p.GetImages().Any());
            }
        }

        /// <summary>
        /// Returns the words of the text layer as a result of text that was in the file (no
        /// profile id), grouped into lines, with positions as fractions of the page from its top
        /// left corner. Invisible text (the OCR layer of a scan) is read only with
        /// includeInvisibleText.
        /// </summary>
        public OcrResult ExtractWords(string fileName, bool includeInvisibleText)
        {
            OcrResult result = new OcrResult { ResultType = RecogResultTypes.OcrResult };
            using (PdfDocument pdf = PdfDocument.Open(fileName))
            {
                foreach (Page page in pdf.GetPages())
                {
                    OcrPage ocrPage = new OcrPage { PageIndex = page.Number - 1 };
                    List<Word> words = NearestNeighbourWordExtractor.Instance.GetWords(page.Letters.Where(p => includeInvisibleText || p.RenderingMode != TextRenderingMode.Neither).ToList()).ToList();
                    foreach (var textLine in words.Any() ? DocstrumBoundingBoxes.Instance.GetBlocks(words).SelectMany(p => p.TextLines) : Enumerable.Empty<UglyToad.PdfPig.DocumentLayoutAnalysis.TextLine>())
                    {
                        OcrLine line = new OcrLine { PageIndex = ocrPage.PageIndex };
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
                    ocrPage.PlainText = string.Join("\n", ocrPage.Lines.Select(p => p.Text));
                    result.Pages.Add(ocrPage);
                }
            }
            return result;
        }
    }
}
