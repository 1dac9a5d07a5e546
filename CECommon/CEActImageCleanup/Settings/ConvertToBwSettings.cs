namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Black-and-white conversion of an advanced cleanup.
    /// </summary>
    public class ConvertToBwSettings
    {
        public bool IsEnabled { get; set; }

        public bool EnableDithering { get; set; }
    }
}
