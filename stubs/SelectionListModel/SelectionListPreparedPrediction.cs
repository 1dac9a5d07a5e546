// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a document prepared for prediction; only handed on.
namespace CESelectionListModel
{
    public sealed record SelectionListPreparedPrediction;
}
