using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;

namespace CEImport.Settings
{
    /// <summary>
    /// An import account: where the import service takes files or mails from (a folder, a PST
    /// folder or Exchange mailboxes), which services run it and its users, folders and aliases.
    /// Saved with the configuration under Accounts.
    /// </summary>
    [Serializable]
    public class BaseAccountSettings : ISettingsObject, IApiImportFieldsContainer
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; } = true;

        public AccountTypes AccountType { get; set; }

        /// <summary>
        /// Services that run the account, e.g. "[ALL]", "SERVER[ALL]" or "SERVER[1]".
        /// </summary>
        public List<string> AssignedServices { get; set; } = new List<string>();

        public int MaxImportsPerPolling { get; set; }

        public bool IsApiVisible { get; set; }

        public List<ApiImportField> ApiImportFields { get; set; } = new List<ApiImportField>();

        /// <summary>
        /// Objects received (files: written) before this are not imported.
        /// </summary>
        public DateTime MaxDateReceived { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Objects received after this are not imported; a year after 2050 means no limit.
        /// </summary>
        public DateTime MaxDateReceivedTo { get; set; } = DateTime.MaxValue;

        [XmlIgnore]
        public SettingsProfile StufImportSettings { get; set; }

        public Guid StufImportSettingsId { get; set; }

        /// <summary>
        /// The mail server, or for file system and PST accounts the folder imported from.
        /// </summary>
        public string HostName { get; set; }

        public string Domain { get; set; }

        public int Port { get; set; }

        public string Proxy { get; set; }

        public ExchangeMailProtocols ExchangeMailProtocol { get; set; }

        public ExchangeAuthTypes ExchangeAuthType { get; set; }

        public MsGraphAuthTypes MsGraphAuthType { get; set; }

        public string MsGraphTenantId { get; set; }

        public string MsGraphClientId { get; set; }

        public string MsGraphClientSecret { get; set; }

        public bool IsEnableTls12 { get; set; }

        public List<MailAccountUser> MailAccountUsers { get; set; } = new List<MailAccountUser>();

        /// <summary>
        /// The folders imported from, as paths ("Inbox/Invoices").
        /// </summary>
        public List<string> MailFolders { get; set; } = new List<string>();

        /// <summary>
        /// Every folder the last connection test found, as paths.
        /// </summary>
        public List<string> AllMailFolders { get; set; } = new List<string>();

        public List<MailFolderAlias> MailFolderAliases { get; set; } = new List<MailFolderAlias>();

        public bool ImportAllMailFolders { get; set; }

        public bool ImportUnreadOnly { get; set; }

        public bool ImportRecursive { get; set; }

        public bool ImportPstRecursive { get; set; }

        /// <summary>
        /// Regular expression on the names of the files (PST files) imported; all when empty.
        /// </summary>
        public string FileNamePattern { get; set; } = ".*";

        public MailAttachmentTypes AttachmentType { get; set; }

        public bool RemoveEmptyParentFolder { get; set; }

        public bool IgnorePreviouslyProcessed { get; set; }

        public bool ExtractContainerDataOnly { get; set; }

        /// <summary>
        /// A file with an .imp (being imported) or .err (failed) file beside it is passed by.
        /// </summary>
        public bool PreventImpFile { get; set; }

        public bool PreventErrFile { get; set; }

        public bool IsCleanupWorking { get; set; }

        public bool IsCleanupDownloadResults { get; set; }

        /// <summary>
        /// A folder path with each folder that is one of an alias's names replaced by the alias's
        /// first name, e.g. "Posteingang/Rechnungen" with alias "Inbox;Posteingang" gives
        /// "Inbox/Rechnungen".
        /// </summary>
        public string UpdateFolderNameByAlias(string folder)
        {
            if (string.IsNullOrEmpty(folder))
                return folder;
            return string.Join("/", folder.Split('/').Select(name =>
                MailFolderAliases.Select(p => (p.Aliases ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                    .FirstOrDefault(p => p.Contains(name, StringComparer.OrdinalIgnoreCase))?[0] ?? name));
        }

        /// <summary>
        /// Drops the aliases that name no folder.
        /// </summary>
        public void UpdateMailFolderAliases(BaseAccountSettings account)
        {
            account.MailFolderAliases.RemoveAll(p => string.IsNullOrWhiteSpace(p.Aliases));
        }

        /// <summary>
        /// The stored folders (selected ones first, then, with allFound, all found) by path, each
        /// with the folder path its aliases give it.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetStoredMailFolders(BaseAccountSettings account, bool allFound = true)
        {
            return account.MailFolders.Concat(allFound ? account.AllMailFolders : new List<string>()).Where(p => !string.IsNullOrWhiteSpace(p))
                .Select(p => new KeyValuePair<string, string>(account.UpdateFolderNameByAlias(p), p));
        }

        /// <summary>
        /// The account's rules flow, saved in its own element of the account.
        /// </summary>
        [XmlIgnore]
        public Rulesflow Rulesflow { get; set; } = new Rulesflow();

        /// <summary>
        /// How often the account's settings name the script (FileImport scripts), and renaming it
        /// there: an account's settings hold no script, so none is linked to an account.
        /// </summary>
        public int HasScriptCnt(string scriptName)
        {
            return 0;
        }

        public void ReplaceScript(string oldName, string newName)
        {
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(BaseAccountSettings), new XmlRootAttribute("Account")).Serialize(writer, this);
                XmlDocument account = new XmlDocument();
                account.LoadXml(writer.ToString());
                var element = (XmlElement)xml.ImportNode(account.DocumentElement, true);
                element.AppendChild(Rulesflow.SaveToXml(xml));
                return element;
            }
        }

        public static BaseAccountSettings LoadFromXml(XmlNode xnMain)
        {
            using (var reader = new XmlNodeReader(xnMain))
            {
                var account = (BaseAccountSettings)new XmlSerializer(typeof(BaseAccountSettings), new XmlRootAttribute("Account")).Deserialize(reader);
                if (xnMain.SelectSingleNode("Rulesflow") is XmlNode rulesflow)
                    account.Rulesflow = new Rulesflow().LoadFromXml(rulesflow, true);
                return account;
            }
        }
    }
}
