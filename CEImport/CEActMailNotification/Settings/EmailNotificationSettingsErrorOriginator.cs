using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an error, sent to the originator.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsErrorOriginator : EmailNotificationSettings
    {
    }
}
