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
        SelectionList,
        Barcode,
        Zone,
        Combo,
        Script,
        Default,
        Tag,
        Set,
        Custom
    }
}
