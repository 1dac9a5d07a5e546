using System.Collections.Generic;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// Engine part of a barcode settings profile.
    /// </summary>
    public class BarcodeEngineSettings
    {
        /// <summary>
        /// Names of the barcode types to look for (ZXing format names, e.g. CODE_128, QR_CODE);
        /// an empty list looks for every type.
        /// </summary>
        public List<string> Types { get; set; } = new List<string>();

        /// <summary>
        /// How many recognition processes may run at once.
        /// </summary>
        public int MaxProcessors { get; set; }
    }
}
