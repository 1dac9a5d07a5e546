using System.Collections.Generic;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// The settings profiles of the loaded configuration, by kind. Members come with the parts
    /// that use them.
    /// </summary>
    public static class ProfilesCollection
    {
        public static List<SettingsProfile> WorkflowProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ConvertSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> ClassificationSettingsProfiles { get; set; } = new List<SettingsProfile>();

        public static List<SettingsProfile> RuleProfiles { get; set; } = new List<SettingsProfile>();
    }
}
