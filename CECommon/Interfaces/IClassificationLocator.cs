namespace CECommon.Interfaces
{
    /// <summary>
    /// A locator that assigns documents to a class. Members come with the parts that use them.
    /// </summary>
    public interface IClassificationLocator
    {
    }
}
