namespace CECommon.Interfaces
{
    /// <summary>
    /// One field that an extraction step fills.
    /// </summary>
    public interface IExtractionField
    {
        string Name { get; }

        FieldTypes FieldType { get; }
    }
}
