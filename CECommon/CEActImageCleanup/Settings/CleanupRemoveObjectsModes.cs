namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Whether coloured objects are removed or only their background.
    /// </summary>
    public enum CleanupRemoveObjectsModes
    {
        Objects,
        Background
    }
}
