using System;
using CECommon.Settings;

namespace CEActMip.Settings
{
    /// <summary>
    /// A Microsoft Information Protection profile: the application it signs in as and the
    /// label it applies.
    /// </summary>
    [Serializable]
    public class MipSettings : SettingsProfile
    {
        public string TenantId { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string LabelName { get; set; }
    }
}
