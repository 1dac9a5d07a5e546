using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Xml;
using CECommon;
using CECommon.Interfaces;

namespace CEImport.Settings
{
    /// <summary>
    /// The licence of the installation. Members come with the parts that use them.
    /// </summary>
    public class LicenseSettings
    {
        private static string serverName;

        /// <summary>
        /// Name of this server as licences and the database name it: names longer than 15
        /// characters come from DNS, shorter ones from the machine name (NetBIOS limit), until a
        /// loaded licence sets the name it gives this server.
        /// </summary>
        public static string ServerName
        {
            get { return serverName ?? (Dns.GetHostName().Length <= 15 ? Environment.MachineName : Dns.GetHostName()); }
            set { serverName = value; }
        }

        /// <summary>
        /// Servers, their names and add-ons of the licence the designer loaded last (empty until a
        /// licence is loaded).
        /// </summary>
        public static List<LicensedServer> Servers { get; set; } = new List<LicensedServer>();

        public static List<string> StoredServerList { get; set; } = new List<string>();

        public static List<Addons> StaticAddons { get; set; } = new List<Addons>();

        /// <summary>
        /// Full name of the licence file in force.
        /// </summary>
        public string ActivatedLicenseFile { get; set; }

        public bool SendEmailOnRemainingVolumePercentage { get; set; }

        public int WarningRemainingVolumePercentage { get; set; }

        public int DocWarningRemainingVolumeOneTime { get; set; }

        public int ProcessWarningRemainingVolumeOneTime { get; set; }

        public string OutgoingMailWarningTo { get; set; }

        /// <summary>
        /// Folder the licence report is written to and its mail recipients (";"-separated); empty
        /// when that output is off.
        /// </summary>
        public string LicenseReportArchivePath { get; set; }

        public string LicenseReportMailTo { get; set; }

        /// <summary>
        /// The service whose usage the licence report covers, as "server[index]".
        /// </summary>
        public string LicenseReportService { get; set; }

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

        /// <summary>
        /// The content of a licence file, read while no one else may open it; throws when the file
        /// is missing or open elsewhere.
        /// </summary>
        public static string ReadLicenseFileExclusive(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Replaces a licence file's content while no one else may open it; a "fileName.lck" file
        /// beside it marks the licence as in use until the write is done.
        /// </summary>
        public static void WriteLicenseFileExclusive(string fileName, string content)
        {
            string lockFile = fileName + ".lck";
            File.WriteAllText(lockFile, "");
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(content);
                }
            }
            finally
            {
                File.Delete(lockFile);
            }
        }

        /// <summary>
        /// What keeps the licence report from being made: an archive folder that does not exist, a
        /// mail recipient that is no mail address.
        /// </summary>
        public List<ValidateResult> Validate(object parent)
        {
            var results = new List<ValidateResult>();
            if (!string.IsNullOrEmpty(LicenseReportArchivePath) && !Directory.Exists(LicenseReportArchivePath))
                results.Add(new ValidateResult("The licence report archive folder does not exist: " + LicenseReportArchivePath));
            if (!string.IsNullOrEmpty(LicenseReportMailTo))
            {
                foreach (string address in LicenseReportMailTo.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    if (!MailAddress.TryCreate(address, out _))
                        results.Add(new ValidateResult("Not a mail address: " + address));
                }
            }
            return results;
        }

        public void LoadFromXml(XmlNode xnMain, bool optional)
        {
            ActivatedLicenseFile = SettingsLoader.LoadString(xnMain, "ActivatedLicenseFile", optional);
            SendEmailOnRemainingVolumePercentage = bool.Parse(SettingsLoader.LoadString(xnMain, "SendEmailOnRemainingVolumePercentage", true) ?? "false");
            WarningRemainingVolumePercentage = SettingsLoader.LoadInteger(xnMain, "WarningRemainingVolumePercentage", true);
            DocWarningRemainingVolumeOneTime = SettingsLoader.LoadInteger(xnMain, "DocWarningRemainingVolumeOneTime", true);
            ProcessWarningRemainingVolumeOneTime = SettingsLoader.LoadInteger(xnMain, "ProcessWarningRemainingVolumeOneTime", true);
            OutgoingMailWarningTo = SettingsLoader.LoadString(xnMain, "OutgoingMailWarningTo", true);
            LicenseReportArchivePath = SettingsLoader.LoadString(xnMain, "LicenseReportArchivePath", true);
            LicenseReportMailTo = SettingsLoader.LoadString(xnMain, "LicenseReportMailTo", true);
            LicenseReportService = SettingsLoader.LoadString(xnMain, "LicenseReportService", true);
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("LicenseSettings");
            SettingsLoader.SaveString(element, "ActivatedLicenseFile", ActivatedLicenseFile);
            SettingsLoader.SaveString(element, "SendEmailOnRemainingVolumePercentage", SendEmailOnRemainingVolumePercentage.ToString());
            SettingsLoader.SaveString(element, "WarningRemainingVolumePercentage", WarningRemainingVolumePercentage.ToString());
            SettingsLoader.SaveString(element, "DocWarningRemainingVolumeOneTime", DocWarningRemainingVolumeOneTime.ToString());
            SettingsLoader.SaveString(element, "ProcessWarningRemainingVolumeOneTime", ProcessWarningRemainingVolumeOneTime.ToString());
            SettingsLoader.SaveString(element, "OutgoingMailWarningTo", OutgoingMailWarningTo);
            SettingsLoader.SaveString(element, "LicenseReportArchivePath", LicenseReportArchivePath);
            SettingsLoader.SaveString(element, "LicenseReportMailTo", LicenseReportMailTo);
            SettingsLoader.SaveString(element, "LicenseReportService", LicenseReportService);
            return element;
        }
    }
}
