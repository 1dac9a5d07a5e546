namespace CECommon.Interfaces
{
    /// <summary>
    /// What extraction found for one field. Members come with the parts that use them.
    /// </summary>
    public interface IExtractionResult
    {
        IExtractionField ExtractionField { get; }
    }
}
