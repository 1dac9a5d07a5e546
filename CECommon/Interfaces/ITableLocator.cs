namespace CECommon.Interfaces
{
    /// <summary>
    /// A locator that reads the rows of a table. Members come with the parts that use them.
    /// </summary>
    public interface ITableLocator
    {
    }
}
