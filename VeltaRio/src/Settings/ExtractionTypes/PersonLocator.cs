/*
 * Reuses the NLP run with two fields named PERSON and PER, so entities with either label are
 * returned.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Finds the names of persons (entities labelled PERSON or PER) with the NLP model.
    /// </summary>
    [Serializable]
    public class PersonLocator : NlpLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Person;

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            // Fields are replaced on every call, so any configured fields are overwritten.
            Fields = new List<INlpLocatorField> { new LocatorField { Name = "PERSON" }, new LocatorField { Name = "PER" } };
            return base.Execute(targetText, docs, processId, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, stopOnFirst);
        }
    }
}
