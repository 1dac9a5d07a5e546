using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CECommon.Interfaces;
using CECommon.Structures;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace VeltaRio
{
    /// <summary>
    /// Reads the text of Word documents (.docx) and text files (.txt): a page for each page break
    /// of a .docx and each form feed of a .txt.
    /// </summary>
    public class WordReader
    {
        /// <summary>
        /// Returns what the patterns found in the file's text and the text as a recognition result.
        /// </summary>
        public (List<IAlternative> alternatives, OcrResult result) SearchRegex(string fileName, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            return Search(ReadPages(fileName), patterns, region, ignoreEmptyAlternatives, stopOnFirst);
        }

        /// <summary>
        /// Makes a recognition result of text that was in the file (no profile id): each page gets
        /// its text and a line for each line of it, whose words have no position. The patterns are
        /// searched in it as in recognised text.
        /// </summary>
        internal static (List<IAlternative> alternatives, OcrResult result) Search(List<string> pageTexts, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            OcrResult result = new OcrResult { ResultType = RecogResultTypes.OcrResult };
            for (int pageIndex = 0; pageIndex < pageTexts.Count; pageIndex++)
            {
                OcrPage page = new OcrPage { PageIndex = pageIndex, PlainText = pageTexts[pageIndex] };
                foreach (string text in pageTexts[pageIndex].Split('\n').Select(p => p.Trim()).Where(p => p.Length > 0))
                {
                    OcrLine line = new OcrLine { PageIndex = pageIndex };
                    line.Words.AddRange(text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => new OcrWord { Text = p }));
                    page.Lines.Add(line);
                }
                result.Pages.Add(page);
            }
            if (!result.Pages.Any())
                return (null, result);
            return (new OcrReader().SearchRegex(result, patterns, region, null, null, null, ignoreEmptyAlternatives, 0, false, stopOnFirst), result);
        }

        private static List<string> ReadPages(string fileName)
        {
            if (!Path.GetExtension(fileName).Equals(".docx", StringComparison.OrdinalIgnoreCase))
                return File.ReadAllText(fileName).Split('\f').ToList();

            List<string> pages = new List<string> { "" };
            using (WordprocessingDocument document = WordprocessingDocument.Open(fileName, false))
            {
                foreach (Paragraph paragraph in document.MainDocumentPart.Document.Body.Descendants<Paragraph>())
                {
                    foreach (OpenXmlElement element in paragraph.Descendants())
                    {
                        if (element is Text text)
                            pages[pages.Count - 1] += text.Text;
                        else if (element is TabChar)
                            pages[pages.Count - 1] += " ";
                        else if (element is Break pageBreak && pageBreak.Type?.Value == BreakValues.Page)
                            pages.Add("");
                    }
                    pages[pages.Count - 1] += "\n";
                }
            }
            return pages;
        }
    }
}
