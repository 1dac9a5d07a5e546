using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an error, sent forwarded.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsErrorForward : EmailNotificationSettings
    {
    }
}
