// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the outcome of a fusion validation.
namespace CESelectionListModel
{
    public sealed record BertFusionValidation(int Accepted, int IndependentObservations, int Errors, double ErrorUpperBound, bool Certified, int BaseCorrect, int BertCorrect, int CombinedCorrect, int Improved, int Worsened);
}
