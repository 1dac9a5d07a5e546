namespace CEActRecognition.Engines
{
    /// <summary>
    /// The OCR engine of the process. Recognition here reads PDF text layers and runs tesseract
    /// per call (see Recognizer); the engine that InitializeEngine loads would serve the licence view
    /// of the designer, but the engine refuses to start without a licence it can verify. Members
    /// come with the parts that use them.
    /// </summary>
    public static class AbbyyEngine
    {
        /// <summary>
        /// The engine loaded from a folder; no engine and an empty folder until InitializeEngine.
        /// </summary>
        public static EngineLoader EngineLoader { get; private set; } = new EngineLoader();

        /// <summary>
        /// Loads the engine installed in the folder.
        /// </summary>
        public static void InitializeEngine(string abbyyFolder)
        {
            EngineLoader = new EngineLoader
            {
                CurrentAbbyyFolder = abbyyFolder ?? "",
                Engine = new FREngine.OutprocLoaderClass().InitializeEngine("", abbyyFolder, "", "", "", false)
            };
        }

        /// <summary>
        /// Makes the licence with this key the engine's current licence. The engine here (the
        /// FREngine stand-in) holds no licences, so there is none to switch to.
        /// </summary>
        public static void SetLicense(string licenseKey)
        {
        }

        /// <summary>
        /// Releases the engine the process holds, so that the next use starts a fresh one.
        /// </summary>
        public static void UnloadEngine()
        {
            EngineLoader = new EngineLoader();
        }
    }
}
