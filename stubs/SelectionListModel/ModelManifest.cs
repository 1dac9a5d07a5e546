// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the part of a model's manifest.json the designer reads.
namespace CESelectionListModel
{
    public sealed class ModelManifest
    {
        public string[] TrainingHashes { get; set; } = Array.Empty<string>();
    }
}
