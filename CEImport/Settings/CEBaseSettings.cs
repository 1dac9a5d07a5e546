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
        /// Loads the configuration file and makes its locators the loaded ones (LocatorsCollection,
        /// each kind from its element, registered with AddItemGlobal(locator, duplicateIfExists))
        /// and its profiles the loaded ones (ProfilesCollection).
        /// </summary>
        public void LoadFromXml(string fileName, bool optional, bool duplicateIfExists)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            XmlNode xnMain = xml.DocumentElement;

            ModifiedDateTime = File.GetLastWriteTime(fileName);
            LoggingSettings.LoadFromXml(xnMain.SelectSingleNode("LoggingSettings"), optional);
            LicenseSettings.LoadFromXml(xnMain.SelectSingleNode("LicenseSettings"), optional);

            LocatorsCollection.LoadFromXml(xnMain, optional, duplicateIfExists);
            ProfilesCollection.LoadFromXml(xnMain);
        }

        /// <summary>
        /// Writes the logging and licence settings, the locators and the profiles of the
        /// configuration into the file.
        /// </summary>
        public void SaveToXml(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            XmlElement xeMain = xml.CreateElement("CEBaseSettings");
            xml.AppendChild(xeMain);
            xeMain.AppendChild(SettingsXml.Save(xml, xml.CreateElement("LoggingSettings"), LoggingSettings));
            xeMain.AppendChild(SettingsXml.Save(xml, xml.CreateElement("LicenseSettings"), LicenseSettings));
            LocatorsCollection.SaveToXml(xml, xeMain);
            ProfilesCollection.SaveToXml(xml, xeMain);
            xml.Save(fileName);
        }

        /// <summary>
        /// After a paste: points the pasted copies (the locators added under a new id, noted in
        /// Global.UpdatedStoredIds) at each other's new ids instead of the originals' ids.
        /// </summary>
        public static void UpdateAllIds(RulePasteLogic logic)
        {
            Dictionary<Guid, Guid> ids = Global.UpdatedStoredIds ?? new Dictionary<Guid, Guid>();
            foreach (BaseLocator copy in LocatorsCollection.AllItems.Where(p => ids.ContainsValue(p.Id)))
            {
                foreach (KeyValuePair<Guid, Guid> id in ids)
                    copy.ReplaceLocatorId(id.Key, id.Value);
            }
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
