using System.ComponentModel;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// The body of a notification: text typed in the profile, or an HTML file it names.
    /// </summary>
    public enum NotificationBodyType
    {
        [Description("Text")]
        Text,
        [Description("HTML file")]
        HtmlFile
    }
}
