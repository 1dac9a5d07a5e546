using CECommon;

namespace CEImport.Settings
{
    /// <summary>
    /// One activity (step) of a workflow. Members come with the parts that use them.
    /// </summary>
    public class ActivityContainer
    {
        public ActivityTypes ActivityType { get; set; }

        /// <summary>
        /// The settings profile the activity runs with.
        /// </summary>
        public CECommon.Settings.SettingsProfile ActivitySettings { get; set; }
    }
}
