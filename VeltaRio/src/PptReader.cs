using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;
using CECommon.Structures;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using Drawing = DocumentFormat.OpenXml.Drawing;

namespace VeltaRio
{
    /// <summary>
    /// Reads the text of PowerPoint presentations (.pptx): a page for each slide, a line for each
    /// paragraph.
    /// </summary>
    public class PptReader
    {
        /// <summary>
        /// Returns what the patterns found in the file's text and the text as a recognition result.
        /// </summary>
        public (List<IAlternative> alternatives, OcrResult result) SearchRegex(string fileName, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            List<string> pages = new List<string>();
            using (PresentationDocument document = PresentationDocument.Open(fileName, false))
            {
                foreach (SlideId slideId in document.PresentationPart.Presentation.SlideIdList.Elements<SlideId>())
                {
                    Slide slide = ((SlidePart)document.PresentationPart.GetPartById(slideId.RelationshipId)).Slide;
                    pages.Add(string.Join("\n", slide.Descendants<Drawing.Paragraph>().Select(p => string.Concat(p.Descendants<Drawing.Text>().Select(t => t.Text)))));
                }
            }
            return WordReader.Search(pages, patterns, region, ignoreEmptyAlternatives, stopOnFirst);
        }
    }
}
