// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a labelled document given to calibration or validation.
namespace CESelectionListModel
{
    public sealed record FusionObservation(string Id, string BertTextHash, string GroupId, string Label, object Evidence);
}
