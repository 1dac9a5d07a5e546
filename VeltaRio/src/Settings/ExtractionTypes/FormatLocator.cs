using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds values by regular expressions in a region of the documents' pages; anchors near a
    /// value raise its confidence.
    /// </summary>
    [Serializable]
    public class FormatLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Format;

        /// <summary>
        /// Searches the caller's text when given, else each document's recognition result within
        /// the region (all its pages with ignorePageRestrictions), and returns the values of all
        /// documents, best first, each value once.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing format locator: " + Name, processId, ProgressTypes.Verbose));
            OcrReader reader = new OcrReader();
            List<IAlternative> alternatives = new List<IAlternative>();
            if (targetText != null && targetText.Any())
            {
                alternatives.AddRange(reader.SearchRegex(string.Join(Environment.NewLine, targetText), Patterns, IgnoreEmptyAlternatives, stopOnFirst) ?? new List<IAlternative>());
                return FilterAlternatives(alternatives, progress, processId, ct, docProcess);
            }

            Region region = ignorePageRestrictions ? new Region { LocX = Region.LocX, LocY = Region.LocY, Width = Region.Width, Height = Region.Height } : Region;
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                List<IAlternative> found = reader.SearchRegex(GetOcrResult(doc, processId, progress, ct, docProcess), Patterns, region, Anchors, AnchorIgnoreChars, ExcludePatterns, IgnoreEmptyAlternatives, 0, AnchorsInZone, stopOnFirst) ?? new List<IAlternative>();
                found.ForEach(p => p.FileNameFull = doc.StoredFullName);
                alternatives.AddRange(found);
            }
            return FilterAlternatives(alternatives, progress, processId, ct, docProcess);
        }

        /// <summary>
        /// Keeps the alternatives of MinConfidence or more (or negative ones when allowed), orders
        /// them as AlternativeSortType says (by confidence, best first, by default) and keeps each
        /// value once (ignoring case); equal keys keep their order.
        /// </summary>
        protected List<IAlternative> FilterAlternatives(List<IAlternative> alternatives, IProgress<ProgressMessage> progress, int processId, CancellationToken ct, IDocumentProcess? docProcess)
        {
            IEnumerable<IAlternative> kept = alternatives.Where(p => p.Confidence >= MinConfidence || (AllowNegativeConfidence && p.Confidence < 0));
            kept = AlternativeSortType switch
            {
                AlternativeSortTypes.Position => kept.OrderBy(p => p.PageIndex).ThenBy(p => p.Line?.Top).ThenBy(p => p.Line?.Left),
                AlternativeSortTypes.Value => kept.OrderBy(p => p.Value),
                _ => kept.OrderByDescending(p => p.Confidence)
            };
            return kept.Distinct(new AlternativeEqualityComparer()).ToList();
        }
    }
}
