namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Whether the orientation of a page is corrected.
    /// </summary>
    public enum AdvancedCleanupOrientation
    {
        None,
        Auto
    }
}
