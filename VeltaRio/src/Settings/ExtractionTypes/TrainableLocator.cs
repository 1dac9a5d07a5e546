/*
 * Runs each trainable field's own locator over the documents matching fileCriteria, stores up to
 * that field's MaxAlternatives hits in its Results, and returns all fields' hits in field order.
 * Fields that are not TrainableLocatorField are skipped by every method here; the id methods check
 * and rewrite the fields' locator ids.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A locator of fields, each found by its own locator; each field keeps the values of the
    /// last run.
    /// </summary>
    [Serializable]
    public class TrainableLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Trainable;

        public List<ITrainableLocatorField> Fields { get; set; } = new List<ITrainableLocatorField>();

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing trainable locator: " + Name, processId, ProgressTypes.Verbose));
            foreach (TrainableLocatorField field in Fields.OfType<TrainableLocatorField>())
            {
                // A field whose LocatorId finds no locator gets no hits. The matching documents
                // are listed anew for each field and fileCriteria is passed on as well.
                List<IAlternative> found = field.Locator?.Execute(targetText, MatchingDocuments(docs, fileCriteria).ToList(), processId, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, stopOnFirst) ?? new List<IAlternative>();
                // Math.Max keeps at least one hit: MaxAlternatives 0 or -2 takes 1, and 3 takes up
                // to 3.
                field.Results = found.Take(Math.Max(field.MaxAlternatives, 1)).ToList();
            }
            return Fields.OfType<TrainableLocatorField>().SelectMany(p => p.Results).ToList();
        }

        public override bool HasLocatorId(Guid id)
        {
            return Fields.OfType<TrainableLocatorField>().Any(p => p.LocatorId.Equals(id));
        }

        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            // Every field pointing at oldId is changed, not only the first.
            Fields.OfType<TrainableLocatorField>().Where(p => p.LocatorId.Equals(oldId)).ToList().ForEach(p => p.LocatorId = newId);
        }
    }
}
