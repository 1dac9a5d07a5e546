namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Compression of colour and grey images.
    /// </summary>
    public class CompressionSettingsColor
    {
        public enum CompressionTypesColorImage
        {
            Jpeg,
            Lzw,
            Zip,
            None
        }

        public CompressionTypesColorImage CompressionTypeImage { get; set; }

        /// <summary>
        /// Quality in percent of lossy compression.
        /// </summary>
        public int Quality { get; set; } = 80;
    }
}
