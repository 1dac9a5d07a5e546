namespace CECommon.Interfaces
{
    /// <summary>
    /// A locator that classifies documents. Members come with the parts that use them.
    /// </summary>
    public interface IClassLocator
    {
    }
}
