namespace CECommon.Interfaces
{
    /// <summary>
    /// A group of a database locator's fields.
    /// </summary>
    public interface IDatabaseLocatorGroup
    {
        string Name { get; set; }
    }
}
