namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Removal of coloured objects (stamps, marks) of an advanced cleanup.
    /// </summary>
    public class RemoveObjectsSettings
    {
        public bool IsEnabled { get; set; }

        public CleanupRemoveObjectsColors Color { get; set; }

        public CleanupRemoveObjectsModes Mode { get; set; }
    }
}
