using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using CEActRouting.Settings;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CEActValidation.Settings;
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
        /// Error handling of the loaded configuration outside the workflows.
        /// </summary>
        public static MainErrorHandlingSettings MainErrorHandlingSettings { get; set; } = new MainErrorHandlingSettings();

        /// <summary>
        /// The import accounts of the loaded configuration.
        /// </summary>
        public static List<BaseAccountSettings> AccountList { get; set; } = new List<BaseAccountSettings>();

        /// <summary>
        /// When the configuration file was last saved.
        /// </summary>
        public DateTime ModifiedDateTime { get; set; }

        /// <summary>
        /// The activity plug-ins the loaded configuration offers.
        /// </summary>
        public static List<CECommon.Interfaces.IActivityPlugin> Plugins { get; set; } = new List<CECommon.Interfaces.IActivityPlugin>();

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
        /// each kind from its element, registered with AddItemGlobal(locator, duplicateIfExists)).
        /// </summary>
        public void LoadFromXml(string fileName, bool optional, bool duplicateIfExists)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            XmlNode xnMain = xml.DocumentElement;

            ModifiedDateTime = File.GetLastWriteTime(fileName);
            LoggingSettings.LoadFromXml(xnMain.SelectSingleNode("LoggingSettings"), optional);
            LicenseSettings.LoadFromXml(xnMain.SelectSingleNode("LicenseSettings"), optional);
            MainErrorHandlingSettings = new MainErrorHandlingSettings();
            if (xnMain.SelectSingleNode("MainErrorHandlingSettings") != null)
                MainErrorHandlingSettings.LoadFromXml(xnMain.SelectSingleNode("MainErrorHandlingSettings"), optional);
            DatabasesCollection.LoadFromXml(xnMain.SelectSingleNode("Databases"), optional);
            ProfilesCollection.LoadFromXml(xnMain.SelectSingleNode("Profiles"), optional);
            // Configurations made before the folder and database settings came have none.
            XmlNode xnFolders = xnMain.SelectSingleNode("FolderSettings");
            if (xnFolders != null)
                FolderSettings.LoadFromXml(xnFolders, optional);
            XmlNode xnDatabase = xnMain.SelectSingleNode("DataBaseSettings");
            if (xnDatabase != null)
                SettingsLoader.LoadObject(xnDatabase, typeof(DataBaseSettings), DataBaseSettings);

            AccountList = new List<BaseAccountSettings>();
            foreach (XmlNode xnAccount in xnMain.SelectNodes("Accounts/Account"))
                AccountList.Add(BaseAccountSettings.LoadFromXml(xnAccount));

            FieldFormattersCollection.LoadFromXml(xnMain.SelectSingleNode("FieldFormatters"), optional);
            ValidationRulesCollection.LoadFromXml(xnMain.SelectSingleNode("ValidationRules"), optional);
            ProfilesCollection.ValidationSettingsProfiles = new List<CECommon.Settings.SettingsProfile>();
            foreach (XmlNode xnProfile in xnMain.SelectNodes("ValidationSettingsProfiles/ValidationSettings"))
                ProfilesCollection.ValidationSettingsProfiles.Add((ValidationSettings)new ValidationSettings().LoadFromXml(xnProfile, optional));

            LocatorsCollection.LoadFromXml(xnMain, optional, duplicateIfExists);
            // The rules' patterns find the locators and dictionaries they keep by id among those just loaded.
            ProfilesCollection.RuleProfiles.ForEach(p => p.UnStoreItems());

            ProjectsCollection.Projects = xnMain.SelectNodes("Projects/Project").Cast<XmlNode>().Select(p => (Project)new Project().LoadFromXml(p, optional)).ToList();
            ProfilesCollection.WorkflowProfiles = xnMain.SelectNodes("WorkflowProfiles/Workflow").Cast<XmlNode>().Select(p => (SettingsProfile)new Workflow().LoadFromXml(p, optional)).ToList();
        }

        /// <summary>
        /// Writes the configuration file.
        /// </summary>
        public void SaveToXml(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            XmlElement xnMain = xml.CreateElement("CEBaseSettings");
            xml.AppendChild(xnMain);

            xnMain.AppendChild(LoggingSettings.SaveToXml(xml));
            xnMain.AppendChild(LicenseSettings.SaveToXml(xml));
            xnMain.AppendChild(MainErrorHandlingSettings.SaveToXml(xml));
            xnMain.AppendChild(FolderSettings.SaveToXml(xml));
            xnMain.AppendChild(SettingsLoader.SaveObject(xml, "DataBaseSettings", DataBaseSettings));

            XmlElement xnAccounts = xml.CreateElement("Accounts");
            AccountList.ForEach(p => xnAccounts.AppendChild(p.SaveToXml(xml)));
            xnMain.AppendChild(xnAccounts);
            LocatorsCollection.SaveToXml(xml, xnMain);
            XmlElement projects = xml.CreateElement("Projects");
            ProjectsCollection.Projects.ForEach(p => projects.AppendChild(p.SaveToXml(xml)));
            xnMain.AppendChild(projects);
            XmlElement workflows = xml.CreateElement("WorkflowProfiles");
            ProfilesCollection.WorkflowProfiles.ForEach(p => workflows.AppendChild(p.SaveToXml(xml)));
            xnMain.AppendChild(workflows);
            xnMain.AppendChild(ProfilesCollection.SaveToXml(xml));
            xnMain.AppendChild(FieldFormattersCollection.SaveToXml(xml));
            xnMain.AppendChild(ValidationRulesCollection.SaveToXml(xml));
            XmlElement xnProfiles = xml.CreateElement("ValidationSettingsProfiles");
            ProfilesCollection.ValidationSettingsProfiles.ForEach(p => xnProfiles.AppendChild(((ValidationSettings)p).SaveToXml(xml)));
            xnMain.AppendChild(xnProfiles);
            xnMain.AppendChild(DatabasesCollection.SaveToXml(xml));
            xml.Save(fileName);
            ModifiedDateTime = File.GetLastWriteTime(fileName);
        }

        /// <summary>
        /// Checks the whole configuration: every profile, every account's rules flow and every
        /// locator. Each result names the object it was found in.
        /// </summary>
        public List<ValidateResult> Validate(CancellationToken ct)
        {
            var results = new List<ValidateResult>();
            void Add(IEnumerable<ValidateResult> found, string objectName, Type objectType)
            {
                foreach (ValidateResult result in found)
                {
                    result.ObjectName ??= objectName;
                    result.ObjectType ??= objectType;
                    results.Add(result);
                }
            }
            foreach (SettingsProfile profile in ProfilesCollection.AllProfileLists.SelectMany(p => p).TakeWhile(p => !ct.IsCancellationRequested))
                Add(profile.Validate(ct), profile.Name, profile.GetType());
            foreach (BaseAccountSettings account in AccountList.TakeWhile(p => !ct.IsCancellationRequested))
                Add(account.Rulesflow.Validate(account.Name), account.Name, account.GetType());
            foreach (BaseLocator locator in LocatorsCollection.AllItems.TakeWhile(p => !ct.IsCancellationRequested))
                Add(locator.Validate(), locator.Name, locator.GetType());
            return results;
        }

        /// <summary>
        /// After a paste: the activities of every workflow and rules flow that refer to a profile
        /// the paste stored anew (Global.UpdatedStoredIds) refer to the new one; unless the paste
        /// keeps the links, the locators' references also point at the new ids: every locator's
        /// when it overwrites, only the pasted copies' when it duplicates.
        /// </summary>
        public static void UpdateAllIds(RulePasteLogic logic)
        {
            if (logic != RulePasteLogic.Keep && Global.UpdatedStoredIds != null)
                foreach (KeyValuePair<Guid, Guid> ids in Global.UpdatedStoredIds)
                    foreach (BaseLocator locator in LocatorsCollection.AllItems.Where(p => logic == RulePasteLogic.Overwrite || Global.UpdatedStoredIds.ContainsValue(p.Id)))
                        locator.ReplaceLocatorId(ids.Key, ids.Value);
            var flows = ProfilesCollection.WorkflowProfiles.OfType<IWorkflow>().Concat(AccountList.Select(p => p.Rulesflow));
            foreach (IActivityContainer activity in flows.SelectMany(p => p.Activities))
            {
                if (Global.UpdatedStoredIds != null && Global.UpdatedStoredIds.TryGetValue(activity.ActivitySettingsId, out Guid newId))
                    activity.ActivitySettingsId = newId;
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
