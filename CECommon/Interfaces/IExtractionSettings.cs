namespace CECommon.Interfaces
{
    /// <summary>
    /// Settings of an extraction step.
    /// </summary>
    public interface IExtractionSettings
    {
        /// <summary>
        /// Every batch and document field of the extraction.
        /// </summary>
        List<IExtractionField> LoadAllExtractionFields();
    }
}
