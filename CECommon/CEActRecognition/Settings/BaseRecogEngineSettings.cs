namespace CEActRecognition.Settings
{
    /// <summary>
    /// What every recognition engine's settings hold.
    /// </summary>
    public class BaseRecogEngineSettings
    {
        /// <summary>
        /// How many recognition processes may run at once.
        /// </summary>
        public int MaxProcessors { get; set; }
    }
}
