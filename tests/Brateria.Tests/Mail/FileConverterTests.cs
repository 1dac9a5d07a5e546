/*
 * Builds an .eml message with MimeKit, loads it with Aspose.Email and passes it to
 * FileConverter.ConvertHtmlBody, then reads the single Body.html it writes into an out folder. The
 * tests check that an HTML body is kept as it is, and that the optional message header goes just
 * inside the body tag before the message. They also check that a plain text body is HTML-encoded
 * into a pre block. A last test calls the converter program's non-public Main by reflection.
 */
using System.Reflection;
using Aspose.Email;
using CEActFileConverter;
using CEActFileConverter.Settings;
using MimeKit;
using Xunit;

namespace Brateria.Tests.Mail
{
    public class FileConverterTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("mail").FullName;
        private readonly FileConverter converter = new FileConverter(null, 0, CancellationToken.None);

        public void Dispose() => Directory.Delete(folder, true);

        private string Eml(string htmlBody, string textBody)
        {
            var mime = new MimeMessage { Subject = "Invoice 42" };
            mime.From.Add(new MailboxAddress("Ann Archer", "ann@example.com"));
            mime.To.Add(new MailboxAddress("Bob", "bob@example.com"));
            mime.Body = new BodyBuilder { HtmlBody = htmlBody, TextBody = textBody }.ToMessageBody();
            // Every call writes the same mail.eml; each test builds only one message.
            string path = Path.Combine(folder, "mail.eml");
            mime.WriteTo(path);
            return path;
        }

        private string Convert(string mailFile, LoadOptions options, bool withMessageHeader)
        {
            using MailMessage message = MailMessage.Load(mailFile, options);
            List<string> files = converter.ConvertHtmlBody(message, Path.Combine(folder, "out"), new ConvertSettings(), withMessageHeader);
            // Assert.Single: exactly one file comes back, Body.html in the out folder.
            Assert.Equal(Path.Combine(folder, "out", "Body.html"), Assert.Single(files));
            return File.ReadAllText(files[0]);
        }

        [Fact]
        public void HtmlBodyOfEmlIsWrittenAsItIs()
        {
            string html = Convert(Eml("<html><body><p>Pay by Friday</p></body></html>", null), new EmlLoadOptions(), false);

            Assert.Equal("<html><body><p>Pay by Friday</p></body></html>", html.TrimEnd());
        }

        [Fact]
        public void MessageHeaderGoesInsideTheBodyBeforeTheMessage()
        {
            string html = Convert(Eml("<html><body class=\"x\"><p>Pay by Friday</p></body></html>", null), new EmlLoadOptions(), true);

            // The header paragraph starts right after the existing body tag, whose attributes are
            // kept. The angle brackets around addresses are encoded as &lt; and &gt;.
            Assert.StartsWith("<html><body class=\"x\"><p><b>From:</b> Ann Archer &lt;ann@example.com&gt;<br/>", html);
            Assert.Contains("<b>To:</b> Bob &lt;bob@example.com&gt;<br/>", html);
            // An hr element separates the header paragraph from the original message.
            Assert.Contains("<b>Subject:</b> Invoice 42<br/></p><hr/><p>Pay by Friday</p>", html);
        }

        [Fact]
        public void PlainTextBodyIsEncodedIntoHtml()
        {
            // With no HTML body, the text body is used.
            string html = Convert(Eml(null, "Total < 5 & due"), new EmlLoadOptions(), true);

            Assert.StartsWith("<p><b>From:</b> Ann Archer", html);
            // The < and & in the text are encoded. The text sits in a pre block, and the output
            // has no html or body wrapper.
            Assert.Contains("<hr/><pre>Total &lt; 5 &amp; due", html);
            Assert.EndsWith("</pre>", html);
        }

        [Fact]
        public void ProgramStopsAtItsAsposeLicenceLine()
        {
            // The licence line comes before the switch that refuses other extensions: without a
            // licence file the program stops there and writes nothing.
            string mail = Path.Combine(folder, "mail.txt");
            File.WriteAllText(mail, "not a mail");
            // Main is not public, so it is reached by reflection; any exception it throws arrives
            // wrapped in TargetInvocationException.
            MethodInfo main = typeof(TeldaNor.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            var error = Assert.Throws<TargetInvocationException>(() =>
                main.Invoke(null, new object[] { new[] { mail, Path.Combine(folder, "out"), "false", "0" } }));

            Assert.IsType<FileNotFoundException>(error.InnerException);
            Assert.Contains("Aspose.Total.NET.lic", error.InnerException.Message);
            // The out folder is never created.
            Assert.False(Directory.Exists(Path.Combine(folder, "out")));
        }
    }
}
