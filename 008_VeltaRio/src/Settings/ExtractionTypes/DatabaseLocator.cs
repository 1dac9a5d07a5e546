using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds the records of a database whose values a document holds.
    /// </summary>
    [Serializable]
    public class DatabaseLocator : FormatLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Database;

        public LocalDatabase? Database { get; set; }

        /// <summary>
        /// Most records kept; 0 keeps all.
        /// </summary>
        public int MaxResults { get; set; }

        /// <summary>
        /// The records found in the last document searched, best first.
        /// </summary>
        public List<LocalDbData> Results { get; set; } = new List<LocalDbData>();

        /// <summary>
        /// Looks the records up in the caller's text when given, else in each document's
        /// recognition result within the region. Returns null: the records are in Results.
        /// </summary>
        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing database locator: " + Name, processId, ProgressTypes.Verbose));
            Results = new List<LocalDbData>();
            OcrReader reader = new OcrReader();
            if (targetText != null && targetText.Any())
            {
                reader.SearchRecordsText(targetText, this);
                return null;
            }
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                ct.ThrowIfCancellationRequested();
                reader.SearchRecordsOcrResult(GetOcrResult(doc, processId, progress, ct, docProcess), this, Region);
            }
            return null;
        }
    }
}
