namespace CEActRecognition.Settings
{
    /// <summary>
    /// Engine part of an OCR settings profile.
    /// </summary>
    public class OcrEngineSettings
    {
        /// <summary>
        /// How many recognition processes may run at once.
        /// </summary>
        public int MaxProcessors { get; set; }
    }
}
