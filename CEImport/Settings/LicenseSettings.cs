using System;
using System.IO;
using System.Net;
using System.Xml;
using CECommon;

namespace CEImport.Settings
{
    /// <summary>
    /// The licence of the installation. Members come with the parts that use them.
    /// </summary>
    public class LicenseSettings
    {
        /// <summary>
        /// Name of this server as licences and the database name it: names longer than 15
        /// characters come from DNS, shorter ones from the machine name (NetBIOS limit).
        /// </summary>
        public static string ServerName
        {
            get { return Dns.GetHostName().Length <= 15 ? Environment.MachineName : Dns.GetHostName(); }
        }

        /// <summary>
        /// Full name of the licence file in force.
        /// </summary>
        public string ActivatedLicenseFile { get; set; }

        /// <summary>
        /// Reads the activated licence file; throws when none is set or the file is not there. Its
        /// content is verified with the licence key pair, which this build does not hold, so no
        /// file passes.
        /// </summary>
        public void LoadLicense()
        {
            File.ReadAllText(ActivatedLicenseFile);
            throw new InvalidOperationException("The licence file could not be verified: " + ActivatedLicenseFile);
        }

        public void LoadFromXml(XmlNode xnMain, bool optional)
        {
            ActivatedLicenseFile = SettingsLoader.LoadString(xnMain, "ActivatedLicenseFile", optional);
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("LicenseSettings");
            XmlElement e = xml.CreateElement("ActivatedLicenseFile");
            e.InnerText = ActivatedLicenseFile;
            element.AppendChild(e);
            return element;
        }
    }
}
