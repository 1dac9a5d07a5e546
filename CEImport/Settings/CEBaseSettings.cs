using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CECommon;
using CECommon.Structures;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace CEImport.Settings
{
    /// <summary>
    /// A configuration: the XML file the designer saves and the services run. Members come with the
    /// parts that use them.
    /// </summary>
    public class CEBaseSettings
    {
        /// <summary>
        /// Pass phrase of the key that encrypts the connection string in brateria.appsettings.json.
        /// </summary>
        private const string PassPhrase = "PASS_PHRASE_PLACEHOLDER";

        private DateTime lastPublishRefresh;

        public LoggingSettings LoggingSettings { get; set; } = new LoggingSettings();

        public LicenseSettings LicenseSettings { get; set; } = new LicenseSettings();

        public DataBaseSettings DataBaseSettings { get; set; } = new DataBaseSettings();

        public FolderSettings FolderSettings { get; set; } = new FolderSettings();

        /// <summary>
        /// The import accounts of the loaded configuration.
        /// </summary>
        public static List<BaseAccountSettings> AccountList { get; set; } = new List<BaseAccountSettings>();

        /// <summary>
        /// When the configuration file was last saved.
        /// </summary>
        public DateTime ModifiedDateTime { get; set; }

        /// <summary>
        /// The configuration file of the active project for services of this kind (null when there
        /// is none), from the product database that the encrypted connection string names; that
        /// database becomes DataBaseSettings.
        /// </summary>
        public string GetActivatedConfigFileName(string encryptedConnectionString, ServiceTypes serviceType)
        {
            DataBaseSettings.ConnectionString = PasswordEncryptor.Decrypt(encryptedConnectionString, PasswordEncryptor.GenerateAPassKey(PassPhrase), false);
            using (var context = DataBaseSettings.CreateContext())
            {
                return context.Projects
                    .Where(p => p.IsActive && p.ServiceType == serviceType)
                    .OrderBy(p => p.Id)
                    .Select(p => p.ConfigFileName)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads the configuration file and makes its locators the loaded ones (LocatorsCollection):
        /// each locator under ClassLocators is registered with AddItemGlobal(locator,
        /// duplicateIfExists) and, when registered, joins LocatorsCollection.ClassLocators.
        /// </summary>
        public void LoadFromXml(string fileName, bool optional, bool duplicateIfExists)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            XmlNode xnMain = xml.DocumentElement;

            ModifiedDateTime = File.GetLastWriteTime(fileName);
            LoggingSettings.LoadFromXml(xnMain.SelectSingleNode("LoggingSettings"), optional);
            LicenseSettings.LoadFromXml(xnMain.SelectSingleNode("LicenseSettings"), optional);
            // Configurations made before the folder settings came have none.
            XmlNode xnFolders = xnMain.SelectSingleNode("FolderSettings");
            if (xnFolders != null)
                FolderSettings.LoadFromXml(xnFolders, optional);

            AccountList = new List<BaseAccountSettings>();
            foreach (XmlNode xnAccount in xnMain.SelectNodes("Accounts/Account"))
                AccountList.Add(BaseAccountSettings.LoadFromXml(xnAccount));

            LocatorsCollection.AllItems = new List<BaseLocator>();
            LocatorsCollection.ClassLocators = new List<BaseLocator>();
            foreach (XmlNode xnLocator in xnMain.SelectNodes("ClassLocators/Locator"))
            {
                BaseLocator locator = (BaseLocator)new ClassLocator().LoadFromXml(xnLocator, optional);
                LocatorsCollection.AddItemGlobal(locator, duplicateIfExists);
                if (LocatorsCollection.AllItems.Contains(locator))
                    LocatorsCollection.ClassLocators.Add(locator);
            }
        }

        /// <summary>
        /// Writes the configuration file, each part under the element LoadFromXml reads it from:
        /// logging, licence, the accounts under Accounts.
        /// </summary>
        public void SaveToXml(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            XmlElement xnMain = xml.CreateElement("CEBaseSettings");
            xml.AppendChild(xnMain);

            xnMain.AppendChild(LoggingSettings.SaveToXml(xml));
            xnMain.AppendChild(LicenseSettings.SaveToXml(xml));
            xnMain.AppendChild(FolderSettings.SaveToXml(xml));

            XmlElement xnAccounts = xml.CreateElement("Accounts");
            xnMain.AppendChild(xnAccounts);
            foreach (BaseAccountSettings account in AccountList)
                xnAccounts.AppendChild(account.SaveToXml(xml));

            XmlElement xnLocators = xml.CreateElement("ClassLocators");
            xnMain.AppendChild(xnLocators);
            foreach (BaseLocator locator in LocatorsCollection.ClassLocators)
                xnLocators.AppendChild(locator.SaveToXml(xml));

            xml.Save(fileName);
        }

        /// <summary>
        /// Marks the loaded configuration as the last published one that this process runs.
        /// </summary>
        public void SetLastPublishRefresh()
        {
            lastPublishRefresh = ModifiedDateTime;
        }

        /// <summary>
        /// True when the configuration file was saved (published) again after the one loaded.
        /// </summary>
        public bool CheckPublishPending(string fileName)
        {
            return File.GetLastWriteTime(fileName) > lastPublishRefresh;
        }
    }
}
