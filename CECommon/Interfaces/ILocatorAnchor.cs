namespace CECommon.Interfaces
{
    /// <summary>
    /// A text near a value that raises the value's confidence. Members come with the parts that use them.
    /// </summary>
    public interface ILocatorAnchor
    {
    }
}
