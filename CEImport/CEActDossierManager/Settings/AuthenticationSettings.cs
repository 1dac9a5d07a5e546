using System;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEActDossierManager.Settings
{
    /// <summary>
    /// A dossier manager logon profile: its host and user.
    /// </summary>
    [Serializable]
    public class AuthenticationSettings : SettingsProfile, IAuthenticationSettings
    {
        public AuthenticationTypes AuthenticationType { get; set; }

        public string HostName { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }
    }
}
