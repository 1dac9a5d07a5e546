using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, a list per activity. Members come with
    /// the parts that use them.
    /// </summary>
    public static class ProfilesCollection
    {
        public static List<SettingsProfile> ValidationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ClassificationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> SortSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> FlowConditionSettingsProfiles { get; set; } = new List<SettingsProfile>();
    }
}
