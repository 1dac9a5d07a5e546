using CECommon.Interfaces;

namespace CECommon.Settings
{
    /// <summary>
    /// A named, stored set of settings of one activity.
    /// </summary>
    public class SettingsProfile : ISettingsObject
    {
        public string Name { get; set; }

        /// <summary>
        /// True for the built-in default profile, which no workflow step has set up.
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
