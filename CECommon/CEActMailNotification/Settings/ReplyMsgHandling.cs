using System.ComponentModel;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// What a reply to the originator holds: the profile's subject and body, or the custom reply
    /// the flow made.
    /// </summary>
    public enum ReplyMsgHandling
    {
        [Description("Use the profile's message")]
        UseProfileMessage,
        [Description("Use the custom reply")]
        UseCustomReply
    }
}
