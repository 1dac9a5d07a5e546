namespace CECommon.Interfaces
{
    /// <summary>
    /// An item that can be copied and pasted with the items it refers to. Members come with the parts that use them.
    /// </summary>
    public interface IItemsCopyPaste
    {
    }
}
