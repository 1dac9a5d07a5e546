// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the linked classifier's votes on a run's documents, with its training state.
namespace CESelectionListModel
{
    public sealed record OnnxClassifierVotes(string TrainingStateJson);
}
