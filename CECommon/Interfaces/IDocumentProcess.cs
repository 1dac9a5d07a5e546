namespace CECommon.Interfaces
{
    /// <summary>
    /// The processing of one imported document set. Members come with the parts that use them.
    /// </summary>
    public interface IDocumentProcess
    {
    }
}
