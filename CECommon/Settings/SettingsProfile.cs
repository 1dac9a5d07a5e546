using System;

namespace CECommon.Settings
{
    /// <summary>
    /// A named set of settings that other settings refer to by its Id. Members come with the parts
    /// that use them.
    /// </summary>
    [Serializable]
    public class SettingsProfile
    {
        public Guid Id { get; set; }
    }
}
