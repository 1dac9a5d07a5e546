namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// How an image is made black and white.
    /// </summary>
    public enum MonoConversionModes
    {
        Threshold,
        AdvancedDithering,
        ErrorDiffusion
    }
}
