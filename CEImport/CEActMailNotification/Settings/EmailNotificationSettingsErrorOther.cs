using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an error, sent to other recipients.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsErrorOther : EmailNotificationSettings
    {
    }
}
