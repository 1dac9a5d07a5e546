// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a model's manifest, the hash of its bytes and its catalog's bytes.
namespace CESelectionListModel
{
    public sealed record ModelSnapshot(ModelManifest Manifest, string ManifestHash, byte[] CatalogBytes);
}
