namespace CEActImageCleanup.Settings.Filters
{
    /// <summary>
    /// The cleanup filter that removes blank pages, with the advanced cleanup profile it uses.
    /// </summary>
    public class BlankPageRemoval : CleanupFilter
    {
        public Guid ImageCleanupAdvancedSettingsId { get; set; }
    }
}
