// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): documents a combination improved and worsened.
namespace CESelectionListModel
{
    public sealed record BertFusionSelection(int Improved, int Worsened);
}
