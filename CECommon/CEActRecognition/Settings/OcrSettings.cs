using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// An OCR settings profile; results made with it carry its Id.
    /// </summary>
    public class OcrSettings : SettingsProfile
    {
        public OcrEngineSettings OcrEngineSettings { get; set; } = new OcrEngineSettings();
    }
}
