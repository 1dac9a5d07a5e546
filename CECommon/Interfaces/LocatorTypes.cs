namespace CECommon.Interfaces
{
    /// <summary>
    /// Kind of a locator.
    /// </summary>
    public enum LocatorTypes
    {
        Format,
        TableLocator,
        Database,
        Function,
        Classification,
        SelectionList
    }
}
