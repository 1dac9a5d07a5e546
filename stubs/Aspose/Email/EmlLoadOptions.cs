// Stand-in for Aspose.Email.EmlLoadOptions (Aspose.Email for .NET is not served): MimeKit reads the
// .eml file.
using MimeKit;

namespace Aspose.Email
{
    public class EmlLoadOptions : LoadOptions
    {
        internal override MailMessage Read(string fileName)
        {
            MimeMessage mime = MimeMessage.Load(fileName);
            // Copies only the subject, sender, date, bodies, To and Cc; Aspose.Email also loads
            // attachments.
            var message = new MailMessage
            {
                Subject = mime.Subject,
                From = mime.From.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)).FirstOrDefault(),
                Date = mime.Date.LocalDateTime,
                Body = mime.TextBody,
                HtmlBody = mime.HtmlBody
            };
            message.To.AddRange(mime.To.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)));
            message.CC.AddRange(mime.Cc.Mailboxes.Select(m => new MailAddress(m.Address, m.Name)));
            return message;
        }
    }
}
