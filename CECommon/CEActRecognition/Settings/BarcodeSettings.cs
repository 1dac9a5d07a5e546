namespace CEActRecognition.Settings
{
    /// <summary>
    /// A barcode settings profile.
    /// </summary>
    public class BarcodeSettings : CECommon.Settings.SettingsProfile
    {
        public BarcodeEngineSettings BarcodeEngineSettings { get; set; } = new BarcodeEngineSettings();
    }
}
