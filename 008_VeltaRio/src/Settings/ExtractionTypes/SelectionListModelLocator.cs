using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// Classifies documents against a selection list with a trained model (ModelFolder).
    /// </summary>
    [Serializable]
    public class SelectionListModelLocator : FormatLocator, IClassificationLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.SelectionListModel;

        public List<ILocatorField> Fields { get; set; } = new List<ILocatorField>();

        public List<IClassLocatorResult> Results { get; set; } = new List<IClassLocatorResult>();

        /// <summary>
        /// The script class run after the classification.
        /// </summary>
        public string AfterClassifyScript { get; set; }

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            throw new NotImplementedException();
        }
    }
}
