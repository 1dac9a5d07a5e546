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

        public List<LocatorAnchor> Anchors { get; set; } = new List<LocatorAnchor>();

        /// <summary>
        /// Characters left out of the text when anchors are matched.
        /// </summary>
        public string? AnchorIgnoreChars { get; set; }

        /// <summary>
        /// Anchors count only inside the region.
        /// </summary>
        public bool AnchorsInZone { get; set; }

        /// <summary>
        /// Values any of these patterns match are dropped.
        /// </summary>
        public List<IExtractionPattern> ExcludePatterns { get; set; } = new List<IExtractionPattern>();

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
        /// Orders the alternatives by confidence, best first, and keeps each value once (ignoring
        /// case); equal confidences keep their order.
        /// </summary>
        protected List<IAlternative> FilterAlternatives(List<IAlternative> alternatives, IProgress<ProgressMessage> progress, int processId, CancellationToken ct, IDocumentProcess? docProcess)
        {
            return alternatives.OrderByDescending(p => p.Confidence).Distinct(new AlternativeEqualityComparer()).ToList();
        }
    }
}
