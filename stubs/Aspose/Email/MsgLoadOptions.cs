// Stand-in for Aspose.Email.MsgLoadOptions (Aspose.Email for .NET is not served): MsgReader reads
// the Outlook .msg file.
using MsgReader.Outlook;

namespace Aspose.Email
{
    public class MsgLoadOptions : LoadOptions
    {
        internal override MailMessage Read(string fileName)
        {
            using (var msg = new Storage.Message(fileName))
            {
                // Only these fields are copied; Aspose.Email would also load attachments.
                var message = new MailMessage
                {
                    Subject = msg.Subject,
                    From = msg.Sender == null ? null : new MailAddress(msg.Sender.Email, msg.Sender.DisplayName),
                    Date = msg.SentOn?.LocalDateTime ?? DateTime.MinValue,
                    Body = msg.BodyText,
                    HtmlBody = msg.BodyHtml
                };
                foreach (Storage.Recipient recipient in msg.Recipients)
                {
                    // Bcc recipients are skipped here, whereas Aspose.Email fills MailMessage.Bcc.
                    if (recipient.Type == RecipientType.To)
                        message.To.Add(new MailAddress(recipient.Email, recipient.DisplayName));
                    else if (recipient.Type == RecipientType.Cc)
                        message.CC.Add(new MailAddress(recipient.Email, recipient.DisplayName));
                }
                return message;
            }
        }
    }
}
