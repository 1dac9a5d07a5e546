// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a document of a model's dataset.
namespace CESelectionListModel
{
    public sealed record DatasetRecord(string Fingerprint, string Role, string Label, string GroupId, string Source, string Text, string TextProfile, string CatalogSha256);
}
