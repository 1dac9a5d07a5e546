using System.Collections.Generic;
using CECommon.Settings;

namespace CEActScripting.Settings
{
    /// <summary>
    /// A script activity profile: the values it hands its script; IsError marks a profile of the
    /// error branch.
    /// </summary>
    [Serializable]
    public class ScriptSettings : SettingsProfile
    {
        public bool IsError { get; set; }

        public List<ActivityScriptProperty> Properties { get; set; } = new List<ActivityScriptProperty>();
    }
}
