// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a document's fusion outcome (the engine's evidence as it gives it).
namespace CESelectionListModel
{
    public sealed record BertFusionResult(BertFusionBinding Binding, string DocumentFingerprint, string BertTextHash, object Evidence);
}
