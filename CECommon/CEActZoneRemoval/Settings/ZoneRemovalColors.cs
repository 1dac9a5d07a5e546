namespace CEActZoneRemoval.Settings
{
    /// <summary>
    /// Colours of zone removal.
    /// </summary>
    public enum ZoneRemovalColors
    {
        None,
        White,
        Black,
        Gray,
        Red,
        Green,
        Blue,
        Yellow
    }
}
