using System;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// Profile of a rule condition of a rules flow. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class RuleSettings : SettingsProfile
    {
        /// <summary>
        /// A disabled rule is drawn faded in the rules flow.
        /// </summary>
        public bool Enabled { get; set; } = true;
    }
}
