// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): whether a calibration confirmed an improvement, and why.
namespace CESelectionListModel
{
    public sealed record BertFusionEvidence(bool Approved, BertFusionSelection Selection, string Reason);
}
