// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a pair's saved fusion policy.
namespace CESelectionListModel
{
    public sealed record BertFusionPolicy(BertFusionBinding Binding, BertFusionEvidence DevelopmentEvidence)
    {
        public static string Folder(string root, string pairId) => Path.Combine(root, "fusion", pairId);
    }
}
