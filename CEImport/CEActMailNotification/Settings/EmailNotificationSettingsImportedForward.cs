using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an imported item, sent forwarded.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsImportedForward : EmailNotificationSettings
    {
    }
}
