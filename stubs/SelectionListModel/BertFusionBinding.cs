// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a model pair, its labels and fusion recipe.
namespace CESelectionListModel
{
    public sealed record BertFusionBinding(string PairId, List<string> Labels, BertFusionRecipe Recipe);
}
