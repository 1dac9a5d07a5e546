namespace CEActRecognition.Settings
{
    /// <summary>
    /// Barcode settings of a zone of a zone template.
    /// </summary>
    public class BarcodeZoneSettings : BaseRecognitionSettings
    {
        public BarcodeEngineSettings BarcodeEngineSettings { get; set; } = new BarcodeEngineSettings();
    }
}
