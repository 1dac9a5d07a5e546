// Stand-in for Aspose.Email.MailMessage (Aspose.Email for .NET is not served): Load and the members
// the converter reads. The load options hand the file on to MimeKit (.eml) or MsgReader (.msg).
namespace Aspose.Email
{
    public class MailMessage : IDisposable
    {
        public string Subject { get; set; }

        public MailAddress From { get; set; }

        public MailAddressCollection To { get; } = new MailAddressCollection();

        public MailAddressCollection CC { get; } = new MailAddressCollection();

        public DateTime Date { get; set; }

        /// <summary>The plain-text body.</summary>
        public string Body { get; set; }

        public string HtmlBody { get; set; }

        public bool IsBodyHtml => !string.IsNullOrEmpty(HtmlBody);

        public static MailMessage Load(string fileName, LoadOptions options)
        {
            return options.Read(fileName);
        }

        public void Dispose()
        {
        }
    }
}
