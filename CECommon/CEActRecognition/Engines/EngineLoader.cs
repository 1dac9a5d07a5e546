namespace CEActRecognition.Engines
{
    /// <summary>
    /// An OCR engine and the folder it was loaded from.
    /// </summary>
    public class EngineLoader
    {
        public string CurrentAbbyyFolder { get; set; } = "";

        public FREngine.IEngine Engine { get; set; }
    }
}
