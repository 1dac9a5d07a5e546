namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// Noise removal of an advanced cleanup.
    /// </summary>
    public class NoiseRemovalSettings
    {
        public bool IsEnabled { get; set; }

        public CleanupNoiseModels NoiseModel { get; set; }

        /// <summary>
        /// The page holds large characters, which are kept.
        /// </summary>
        public bool HasLargeCharacters { get; set; }
    }
}
