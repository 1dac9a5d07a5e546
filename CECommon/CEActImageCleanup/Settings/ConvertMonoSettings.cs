namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// How an image is made black and white.
    /// </summary>
    public class ConvertMonoSettings
    {
        public MonoConversionModes MonoConversionMode { get; set; }
    }
}
