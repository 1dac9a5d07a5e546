namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Compression of black-and-white images.
    /// </summary>
    public class CompressionSettingsMono
    {
        public enum CompressionTypesMonoImage
        {
            Group4,
            Lzw,
            None
        }

        public CompressionTypesMonoImage CompressionTypeImage { get; set; }

        /// <summary>
        /// Quality in percent of lossy compression.
        /// </summary>
        public int Quality { get; set; } = 80;
    }
}
