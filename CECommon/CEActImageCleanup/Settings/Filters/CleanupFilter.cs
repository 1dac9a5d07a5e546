namespace CEActImageCleanup.Settings.Filters
{
    /// <summary>
    /// One filter of a standard cleanup, applied when enabled.
    /// </summary>
    public class CleanupFilter
    {
        public bool IsEnabled { get; set; }
    }
}
