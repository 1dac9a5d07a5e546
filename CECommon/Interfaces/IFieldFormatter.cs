namespace CECommon.Interfaces
{
    /// <summary>
    /// A field formatter. Members come with the parts that use them.
    /// </summary>
    public interface IFieldFormatter
    {
        string Name { get; }
    }
}
