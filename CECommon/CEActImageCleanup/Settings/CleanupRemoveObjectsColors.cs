namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// The colour of the objects removed from a page.
    /// </summary>
    public enum CleanupRemoveObjectsColors
    {
        Red,
        Green,
        Blue,
        Yellow
    }
}
