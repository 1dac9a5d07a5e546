// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): the model held for a run; the stand-in keeps nothing open.
namespace CESelectionListModel
{
    public sealed record ModelLease(ModelSnapshot Snapshot) : IDisposable { public void Dispose() { } }
}
