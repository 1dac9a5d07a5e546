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

        public override bool HasDatabaseId(Guid id)
        {
            return Database != null && Database.Id.Equals(id);
        }

        /// <summary>
        /// Uses the local database with the new id instead of the one with the old id.
        /// </summary>
        public override void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
            if (HasDatabaseId(oldId))
                Database = DatabasesCollection.LocalDatabases.OfType<LocalDatabase>().FirstOrDefault(p => p.Id.Equals(newId)) ?? Database;
        }

        /// <summary>
        /// The database's columns used; the values of each come in its Results.
        /// </summary>
        public List<IDatabaseLocatorField> Fields { get; set; } = new List<IDatabaseLocatorField>();

        public List<IDatabaseLocatorGroup> Groups { get; set; } = new List<IDatabaseLocatorGroup>();

        /// <summary>
        /// Name of a document field whose value names the database to use instead.
        /// </summary>
        public string DynamicDatabaseFieldName { get; set; }

        /// <summary>
        /// A field for each column of the database used.
        /// </summary>
        public void GenerateFields()
        {
            Fields = (Database?.SelectedColumns ?? new List<string>()).Select(p => (IDatabaseLocatorField)new DatabaseLocatorField { Name = p }).ToList();
        }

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
            Fields.OfType<LocatorField>().ToList().ForEach(field => field.Results = Results.Select(p => (IAlternative)new Alternative { Value = p.Fields.FirstOrDefault(q => string.Equals(q.Name, field.Name, StringComparison.OrdinalIgnoreCase))?.ResultValue, Confidence = p.Confidence }).ToList());
            return null;
        }
    }
}
