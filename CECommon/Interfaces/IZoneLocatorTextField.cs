namespace CECommon.Interfaces
{
    /// <summary>
    /// A text zone of a zone locator: its text, or what its pattern matches.
    /// </summary>
    public interface IZoneLocatorTextField : IZoneLocatorItem
    {
        string Pattern { get; set; }
    }
}
