// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the model's prediction for a document, with a linked classifier its fusion outcome.
namespace CESelectionListModel
{
    public sealed record SelectionListModelPrediction(string ProcessKey, BertFusionResult Fusion);
}
