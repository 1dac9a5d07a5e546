namespace CEActRecognition.Settings
{
    /// <summary>
    /// A barcode settings profile.
    /// </summary>
    public class BarcodeSettings
    {
        public BarcodeEngineSettings BarcodeEngineSettings { get; set; } = new BarcodeEngineSettings();
    }
}
