using System;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// Notification of an imported item, sent to the originator.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettingsImportedOriginator : EmailNotificationSettings
    {
    }
}
