namespace CECommon.Interfaces
{
    /// <summary>
    /// An item that is copied to the clipboard with the items it refers to: StoreItems puts copies
    /// of them into the item before copying, UnStoreItems takes them out again.
    /// </summary>
    public interface ICopyable
    {
        void StoreItems();

        void UnStoreItems();
    }
}
