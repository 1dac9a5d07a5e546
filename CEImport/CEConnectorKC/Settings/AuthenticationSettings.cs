/*
 * Holds a Kofax Capture logon that KcExporter.LoginToRuntimeSession builds after a successful
 * logon; an empty user name means the Windows user.
 */
using System;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEConnectorKC.Settings
{
    /// <summary>
    /// A Kofax Capture logon profile.
    /// </summary>
    [Serializable]
    public class AuthenticationSettings : SettingsProfile, IAuthenticationSettings
    {
        /// <summary>
        /// Basic for the Windows user, KCPasswordBased otherwise.
        /// </summary>
        public AuthenticationTypes AuthenticationType { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }
    }
}
