namespace CECommon.Interfaces
{
    /// <summary>
    /// A formatter of field values.
    /// </summary>
    public interface IFieldFormatter
    {
        string Name { get; }
    }
}
