using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A classification profile.
    /// </summary>
    [Serializable]
    public class ClassificationSettings : SettingsProfile
    {
    }
}
