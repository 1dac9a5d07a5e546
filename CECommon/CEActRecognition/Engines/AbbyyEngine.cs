namespace CEActRecognition.Engines
{
    /// <summary>
    /// The OCR engine of the process. Recognition here reads PDF text layers and runs tesseract
    /// per call (see Recognizer), so the process holds no engine between calls. Members come with
    /// the parts that use them.
    /// </summary>
    public static class AbbyyEngine
    {
        /// <summary>
        /// Releases the engine the process holds, so that the next use starts a fresh one. With no
        /// engine held there is nothing to release.
        /// </summary>
        public static void UnloadEngine()
        {
        }
    }
}
