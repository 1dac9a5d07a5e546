namespace CECommon.Interfaces
{
    /// <summary>
    /// A check box zone of a zone locator: the value it gives marked and unmarked.
    /// </summary>
    public interface IZoneLocatorOmrField : IZoneLocatorItem
    {
        string ReturnValueTrue { get; set; }

        string ReturnValueFalse { get; set; }
    }
}
