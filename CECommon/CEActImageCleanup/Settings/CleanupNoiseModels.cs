namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// The kind of noise removed.
    /// </summary>
    public enum CleanupNoiseModels
    {
        WhiteNoise,
        CorrelatedNoise
    }
}
