// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the text of a document's pages.
namespace CESelectionListModel
{
    public static class ModelCatalogMatcher
    {
        public static string Text(IReadOnlyDictionary<int, string> pages) => string.Join("\n", pages.OrderBy(p => p.Key).Select(p => p.Value));
    }
}
