namespace CECommon.Interfaces
{
    /// <summary>
    /// The class a classification locator gave a document. Members come with the parts that use
    /// them.
    /// </summary>
    public interface IClassLocatorResult
    {
        int Confidence { get; set; }
    }
}
