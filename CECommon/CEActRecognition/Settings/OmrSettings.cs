using FREngine;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// An OMR (check mark) settings profile.
    /// </summary>
    public class OmrSettings : BaseRecognitionSettings
    {
        public CheckmarkTypeEnum CheckmarkType { get; set; }

        /// <summary>
        /// How much of a box, in percent, must be filled to count as checked.
        /// </summary>
        public int MinFillPerc { get; set; }
    }
}
