using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an imported item, sent to other recipients.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsImportedOther : EmailNotificationSettings
    {
    }
}
