namespace CEActImageCleanup.Settings.Filters
{
    /// <summary>
    /// Raises the contrast of an image and writes it as an LZW-compressed TIFF.
    /// </summary>
    public class PredefLzwContrast : PredefinedProcess
    {
        public override PredefinedProcessTypes PredefinedProcessType => PredefinedProcessTypes.LzwContrast;

        /// <summary>
        /// Strength of the contrast (sigmoidal), e.g. 3 to 10.
        /// </summary>
        public int Contrast { get; set; } = 5;

        /// <summary>
        /// Brightness in percent around which the contrast is raised.
        /// </summary>
        public int MidPoint { get; set; } = 50;

        public int CompressionQuality { get; set; } = 90;

        /// <summary>
        /// Bits per channel.
        /// </summary>
        public int Depth { get; set; } = 8;
    }
}
