using System;
using CECommon.Settings;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// An outgoing mail profile: the SMTP server mails are sent through. Members come with the
    /// parts that use them.
    /// </summary>
    [Serializable]
    public class OutgoingMailSettings : SettingsProfile
    {
        public string HostName { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }

        public string From { get; set; }
    }
}
