namespace CECommon.Interfaces
{
    /// <summary>
    /// A registration zone of a zone locator: its position on the template.
    /// </summary>
    public interface IZoneLocatorRegField : IZoneLocatorItem
    {
        double PositionX { get; set; }

        double PositionY { get; set; }

        string Pattern { get; set; }
    }
}
