namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// The predefined cleanup processes.
    /// </summary>
    public enum PredefinedProcessTypes
    {
        None,
        LzwContrast
    }
}
