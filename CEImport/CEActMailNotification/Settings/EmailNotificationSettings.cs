using System;
using System.Linq;
using System.Xml.Serialization;
using CECommon.Settings;
using CEImport.Settings;

namespace CEActMailNotification.Settings
{
    /// <summary>
    /// A notification mail profile; its kind (error or imported; to the originator, forwarded or
    /// to others) is the type derived from it.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettings : SettingsProfile
    {
        public bool Enabled { get; set; }

        public NotificationBodyType BodyType { get; set; }

        public bool IncludeOrgObjectAsAttachment { get; set; }

        public bool IncludeOriginalAttachments { get; set; }

        public bool IncludeDocuments { get; set; }

        /// <summary>
        /// Name of the documents attached, with field placeholders.
        /// </summary>
        public string DocumentNameFormat { get; set; }

        public string OutgoingMailTo { get; set; }

        public string OutgoingMailSubject { get; set; }

        /// <summary>
        /// The text, or the path of the HTML file, of the body.
        /// </summary>
        public string OutgoingMailBody { get; set; }

        public ReplyMsgHandling ReplyMessageHandling { get; set; }

        public bool AddReplyBodyToFlow { get; set; }

        public bool AddReplyMsgToFlow { get; set; }

        /// <summary>
        /// Id of the outgoing mail profile the notification is sent with.
        /// </summary>
        public Guid OutgoingMailSettingsId { get; set; }

        /// <summary>
        /// The outgoing mail profile of OutgoingMailSettingsId.
        /// </summary>
        [XmlIgnore]
        public OutgoingMailSettings OutgoingMailSettings
        {
            get { return ProfilesCollection.OutgoingMailSettingsProfiles.FirstOrDefault(p => p.Id.Equals(OutgoingMailSettingsId)) as OutgoingMailSettings; }
            set { OutgoingMailSettingsId = value?.Id ?? Guid.Empty; }
        }
    }
}
