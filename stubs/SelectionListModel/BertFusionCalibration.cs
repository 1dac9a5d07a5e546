// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): calibration, validation and activation of a model pair's fusion. The engine is not in this build, so each throws.
namespace CESelectionListModel
{
    public static class BertFusionCalibration
    {
        public static void ActivateSuggestions(string root, BertFusionBinding pair) => throw new NotSupportedException(SelectionListModelLocatorEngine.NotInBuild);

        public static void Activate(string root, BertFusionBinding pair) => throw new NotSupportedException(SelectionListModelLocatorEngine.NotInBuild);

        public static void Rollback(string root, BertFusionBinding pair) => throw new NotSupportedException(SelectionListModelLocatorEngine.NotInBuild);

        public static void SaveCalibration(string root, BertFusionBinding pair, IReadOnlyList<FusionObservation> rows) => throw new NotSupportedException(SelectionListModelLocatorEngine.NotInBuild);

        public static BertFusionValidation SaveValidation(string root, BertFusionBinding pair, IReadOnlyList<FusionObservation> rows) => throw new NotSupportedException(SelectionListModelLocatorEngine.NotInBuild);
    }
}
