// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the engine's members of the selection list model locator. The engine is not in this build, so each throws.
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

        public static SelectionListModelPrediction ExecutePreparedTestDocument(this SelectionListModelLocator locator, WorkflowDocument document, ModelSnapshot model, IProgress<ProgressMessage> progress, CancellationToken ct, OnnxClassifierVotes votes, SelectionListPreparedPrediction prepared, string expectedProcessKey, string expectedWorkProcessKey, object classificationSession, BaseDocumentProcess session) => throw new NotSupportedException(NotInBuild);
    }
}
