namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Whether the brightness of a page is equalised.
    /// </summary>
    public enum AdvancedCleanupBrightness
    {
        None,
        Auto
    }
}
