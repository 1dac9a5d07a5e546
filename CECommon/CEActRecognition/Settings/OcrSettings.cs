using System;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// An OCR settings profile; results made with it carry its Id.
    /// </summary>
    public class OcrSettings
    {
        public Guid Id { get; set; }

        public OcrEngineSettings OcrEngineSettings { get; set; } = new OcrEngineSettings();
    }
}
