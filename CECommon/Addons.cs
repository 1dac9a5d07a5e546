using System.ComponentModel;

namespace CECommon
{
    /// <summary>
    /// Add-ons a licence grants; the designer lists them by their description.
    /// </summary>
    public enum Addons
    {
        [Description("Barcode recognition")]
        BarCodeRecognition,
        [Description("Classification")]
        Classification,
        [Description("Invoice")]
        Invoice,
        [Description("Kofax Capture")]
        KofaxCapture
    }
}
