using System;
using CECommon;
using CECommon.Settings;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// A profile of the server notification mails are sent through and its credentials.
    /// </summary>
    [Serializable]
    public class OutgoingMailSettings : SettingsProfile
    {
        public OutgoingMailTypes ConnectionType { get; set; }

        public string HostName { get; set; }

        public int Port { get; set; }

        public string From { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }

        public string ProxyHostName { get; set; }

        public int ProxyPort { get; set; }

        public string Domain { get; set; }

        /// <summary>
        /// Exchange with Basic authentication logs on as the process's own user.
        /// </summary>
        public bool IsWindowsAuthentication { get; set; }

        public ExchangeMailProtocols ExchangeMailProtocol { get; set; }

        public ExchangeAuthTypes ExchangeAuthType { get; set; }

        public MsGraphAuthTypes MsGraphAuthType { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string TenantId { get; set; }
    }
}
