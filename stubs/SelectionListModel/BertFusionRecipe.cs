// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): how a pair's scores are combined.
namespace CESelectionListModel
{
    public sealed record BertFusionRecipe(double BertWeight);
}
