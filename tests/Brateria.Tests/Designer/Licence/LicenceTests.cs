/*
 * Tests how the licence file is read when it is missing, locked or unverifiable, how a licence
 * request file is encrypted and read back, and the licence report's setting checks and its need
 * for a loaded licence.
 */
using System.Net;
using System.Xml.Serialization;
using CEClassBuilder;
using CEImport;
using CEImport.Settings;
using SolveRia;
using Xunit;

namespace Brateria.Tests.Designer.Licence
{
    // The licence screen reads the activated file exclusively (LicenseSettings) and decrypts it with
    // the designer's RSAEncryptor, whose secrets are placeholders: no licence file is made here.
    public class LicenceTests
    {
        [Fact]
        public void MissingLicenceFileIsNotRead()
        {
            // A fresh temp folder is used and the file is never created there.
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "brateria.lic");

            // The exception message must name the missing path.
            Assert.Contains(file, Assert.Throws<FileNotFoundException>(() => LicenseSettings.ReadLicenseFileExclusive(file)).Message);
            // LoadLicense on the settings reaches the same missing-file error.
            Assert.Throws<FileNotFoundException>(() => new LicenseSettings { ActivatedLicenseFile = file }.LoadLicense());
        }

        [Fact]
        public void LockedLicenceFileIsNotReadAndAnUnverifiedOneIsRefused()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "brateria.lic");
            File.WriteAllText(file, "not a licence");

            // FileShare.None holds the file while the stream is open, so the exclusive read fails
            // with IOException. Once the block ends the file is free again, so LoadLicense can
            // read it and refuses the content instead.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Throws<IOException>(() => LicenseSettings.ReadLicenseFileExclusive(file));
            }
            Assert.Equal("The licence file could not be verified: " + file,
                Assert.Throws<InvalidOperationException>(() => new LicenseSettings { ActivatedLicenseFile = file }.LoadLicense()).Message);
        }

        [Fact]
        public void LicenceRequestFileHoldsTheHostsDetails()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "request.lir");
            var request = new LicenseRequest
            {
                CreationDate = DateTime.Now,
                ServerHostName = Dns.GetHostName(),
                NetworkInterfaces = { new LicenseNetworkInterface { Name = "eth0", MacAddress = "00155D010203", IpV4Address = "10.0.0.5" } }
            };
            var serializer = new XmlSerializer(typeof(LicenseRequest));
            var content = new StringWriter();
            serializer.Serialize(content, request);
            // The request is serialised to XML and then encrypted with RSAEncryptor before it is
            // written.
            File.WriteAllText(file, new RSAEncryptor().Encrypt(content.ToString()));

            // The element name must not appear in the file, which shows the XML is not stored as
            // plain text.
            Assert.DoesNotContain("<ServerHostName>", File.ReadAllText(file));
            // A separate RSAEncryptor instance decrypts the file, and the XML deserialises back to
            // the same host name and single interface.
            var read = (LicenseRequest)serializer.Deserialize(new StringReader(new RSAEncryptor().Decrypt(File.ReadAllText(file))));
            Assert.Equal(Dns.GetHostName(), read.ServerHostName);
            Assert.Equal("00155D010203", Assert.Single(read.NetworkInterfaces).MacAddress);
        }

        [Fact]
        public void LicenceReportNeedsValidOutputsAndALicence()
        {
            var settings = new CEBaseSettings();
            // A new GUID under the temp path names a folder that does not exist.
            settings.LicenseSettings.LicenseReportArchivePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // A semicolon-separated list is used: the valid first address gives no error, and the
            // second gives one.
            settings.LicenseSettings.LicenseReportMailTo = "admin@example.test; not a mail address";

            // Validate returns the archive-folder error first and the mail-address error second.
            Assert.Equal(new[] { "The licence report archive folder does not exist: " + settings.LicenseSettings.LicenseReportArchivePath, "Not a mail address: not a mail address" },
                settings.LicenseSettings.Validate(null).Select(p => p.ErrString));
            // An Importer with no licence loaded throws before any report is generated.
            Assert.Equal("No valid licence is loaded.", Assert.Throws<InvalidOperationException>(() =>
                new Importer(null, true).GenerateLicenseReport(new ReportDataHandler(), true, settings, DateTime.Now, null)).Message);
        }
    }
}
