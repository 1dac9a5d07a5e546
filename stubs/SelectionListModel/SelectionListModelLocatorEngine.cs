// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the engine's members of the selection list model locator. The engine is not in this build, so each throws; Execute hands a locator's run on to them.
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using VeltaRio.Settings.ExtractionTypes;

namespace CESelectionListModel
{
    public static class SelectionListModelLocatorEngine
    {
        internal const string NotInBuild = "The selection list model engine is not part of this build.";

        public static BertFusionBinding CurrentClassifierBinding(this SelectionListModelLocator locator) => throw new NotSupportedException(NotInBuild);

        public static object CreateClassificationSession(this SelectionListModelLocator locator, BaseDocumentProcess session, IProgress<ProgressMessage> progress, int processId, CancellationToken ct) => throw new NotSupportedException(NotInBuild);

        public static SelectionListPreparedPrediction PrepareTestDocument(this SelectionListModelLocator locator, WorkflowDocument document, ModelSnapshot model, IProgress<ProgressMessage> progress, CancellationToken ct) => throw new NotSupportedException(NotInBuild);

        public static OnnxClassifierVotes ExecuteClassifierVotes(this SelectionListModelLocator locator, List<WorkflowDocument> documents, IProgress<ProgressMessage> progress, CancellationToken ct, bool evaluation) => throw new NotSupportedException(NotInBuild);

        /// <summary>
        /// The locator's run (SelectionListModelLocator.Engine) as the designer's test run does it:
        /// the model of the locator's folder, one classification session for the documents, the
        /// linked classifier's votes, then each document's prediction.
        /// </summary>
        public static List<string> Execute(SelectionListModelLocator locator, List<WorkflowDocument> documents, IProgress<ProgressMessage> progress, CancellationToken ct, IDocumentProcess docProcess)
        {
            using ModelLease lease = ModelCache.Acquire(locator.ModelFolder);
            BaseDocumentProcess session = docProcess as BaseDocumentProcess ?? new BaseDocumentProcess { ConfigId = CECommon.Global.LoadedConfigId, Ct = ct, Attachments = documents, OriginalImportedFiles = documents };
            object classificationSession = locator.CreateClassificationSession(session, progress, 0, ct);
            OnnxClassifierVotes votes = locator.ClassifierLocatorId == Guid.Empty ? null : locator.ExecuteClassifierVotes(documents, progress, ct, false);
            return documents.Select(document => locator.ExecutePreparedTestDocument(document, lease.Snapshot, progress, ct, votes, votes == null ? null : locator.PrepareTestDocument(document, lease.Snapshot, progress, ct), null, null, classificationSession, session).ProcessKey).ToList();
        }

        public static SelectionListModelPrediction ExecutePreparedTestDocument(this SelectionListModelLocator locator, WorkflowDocument document, ModelSnapshot model, IProgress<ProgressMessage> progress, CancellationToken ct, OnnxClassifierVotes votes, SelectionListPreparedPrediction prepared, string expectedProcessKey, string expectedWorkProcessKey, object classificationSession, BaseDocumentProcess session) => throw new NotSupportedException(NotInBuild);
    }
}
