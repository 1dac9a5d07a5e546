using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Azure.Core;
using Azure.Identity;
using CEClassBuilder;
using CECommon;
using CECommon.Structures;
using CEImport.Settings;
using MimeKit;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Takes the mails of the mailboxes (MailAccountUsers) of a mail account.
    /// </summary>
    public abstract class BaseMailConnector : BaseConnector
    {
        protected BaseMailConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// Takes the mails of each enabled user of the account.
        /// </summary>
        public override void Import(BaseAccountSettings account, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            for (int i = 0; i < account.MailAccountUsers.Count; i++)
            {
                if (account.MailAccountUsers[i].Enabled)
                    Import(account, i, includeRuleMatching, workingFolder, importedObjects);
            }
        }

        /// <summary>
        /// Reads the mailbox of the user at userIndex: reports its folders (a List of MailFolder)
        /// and, from the account's folders (with their sub folders when ImportRecursive; all when
        /// ImportAllMailFolders), each mail as an ImportInfo. The mails received between
        /// MaxDateReceived and MaxDateReceivedTo (only unread ones when ImportUnreadOnly) that are
        /// not among the imported ones are taken, oldest first, at most MaxImportsPerPolling (all
        /// when 0): each is written to a folder of its own in the working folder, as Mail.eml with
        /// its attachments of the account's AttachmentType beside it.
        /// The user is reported first, and each mail with the rules it matched when
        /// includeRuleMatching. A test writes the mails into a folder of its own there, which it
        /// removes at its end.
        /// </summary>
        public void Import(BaseAccountSettings account, int userIndex, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            MailAccountUser user = account.MailAccountUsers[userIndex];
            Progress?.Report("Mailbox: " + user.UserName + " on " + account.HostName);
            Progress?.Report(user);
            if (IsTest)
                workingFolder = Path.Combine(workingFolder, Guid.NewGuid().ToString("N"));
            Connect(account, user);
            try
            {
                List<MailFolder> folders = ListFolders();
                Progress?.Report(folders);
                var mails = AllFolders(folders).Where(p => IsImportFolder(account, p))
                    .SelectMany(folder => ListMails(folder).Select(mail => (Folder: folder, mail.Id, mail.Received, mail.IsRead)))
                    .Where(p => (!account.ImportUnreadOnly || !p.IsRead)
                        && p.Received >= account.MaxDateReceived && p.Received <= account.MaxDateReceivedTo
                        && !importedObjects.Any(o => o.Id == p.Id))
                    .OrderBy(p => p.Received).ToList();
                if (account.MaxImportsPerPolling > 0)
                    mails = mails.Take(account.MaxImportsPerPolling).ToList();

                foreach (var mail in mails)
                {
                    Ct.ThrowIfCancellationRequested();
                    string folderName = Path.Combine(workingFolder, Guid.NewGuid().ToString("N"));
                    string fileName = Path.Combine(folderName, "Mail.eml");
                    Directory.CreateDirectory(folderName);
                    using (Stream mime = ReadMime(mail.Id))
                    using (FileStream file = File.Create(fileName))
                        mime.CopyTo(file);
                    MimeMessage message = MimeMessage.Load(fileName);
                    var info = new ImportInfo(ImportObjectTypes.Mail)
                    {
                        FileNameFull = fileName,
                        FolderNameFull = folderName,
                        DateCreated = message.Date.LocalDateTime,
                        DateReceived = mail.Received,
                        From = message.From.ToString(),
                        To = message.To.ToString(),
                        Subject = message.Subject,
                        Body = message.TextBody,
                        BodyHtml = message.HtmlBody,
                        User = user.UserName,
                        ParentMailFolder = account.UpdateFolderNameByAlias(mail.Folder.FullPath)
                    };
                    foreach (MimePart part in message.BodyParts.OfType<MimePart>().Where(p => p.IsAttachment || !(p is TextPart)))
                    {
                        MailAttachmentTypes type = part.IsAttachment ? MailAttachmentTypes.Document : MailAttachmentTypes.Inline;
                        if (account.AttachmentType != MailAttachmentTypes.All && account.AttachmentType != type)
                            continue;
                        string name = Path.GetFileName(part.FileName ?? part.ContentId ?? "attachment");
                        string stored = Path.Combine(folderName, (info.Children.Count + 1) + "_" + name);
                        using (FileStream file = File.Create(stored))
                            part.Content.DecodeTo(file);
                        info.Children.Add(new WorkflowDocument(name, stored, type));
                    }
                    if (includeRuleMatching)
                        account.Rulesflow.MatchRules(info, Progress, Ct);
                    importedObjects.Add(new ImportedObject { Id = mail.Id });
                    Progress?.Report(info);
                }
                Progress?.Report(mails.Count + " mail(s) found");
            }
            finally
            {
                Disconnect();
                if (IsTest && Directory.Exists(workingFolder))
                    Directory.Delete(workingFolder, true);
            }
        }

        /// <summary>
        /// Opens the connection to the user's mailbox.
        /// </summary>
        protected abstract void Connect(BaseAccountSettings account, MailAccountUser user);

        /// <summary>
        /// The top folders of the mailbox, each with its sub folders and its server id.
        /// </summary>
        protected abstract List<MailFolder> ListFolders();

        /// <summary>
        /// The mails of the folder: their server ids, when they were received and whether they
        /// are read.
        /// </summary>
        protected abstract IEnumerable<(string Id, DateTime Received, bool IsRead)> ListMails(MailFolder folder);

        /// <summary>
        /// The MIME content of the mail.
        /// </summary>
        protected abstract Stream ReadMime(string id);

        /// <summary>
        /// The address of the account's server: HostName (a host name or an address), with Port
        /// when set and path when HostName gives none.
        /// </summary>
        protected static Uri ServerUri(BaseAccountSettings account, string path)
        {
            var uri = new UriBuilder(account.HostName.Contains("://") ? account.HostName : "https://" + account.HostName);
            if (account.Port > 0)
                uri.Port = account.Port;
            if (uri.Path == "/")
                uri.Path = path;
            return uri.Uri;
        }

        /// <summary>
        /// The token scope of all permissions given to the application on the server.
        /// </summary>
        protected static string Scope(Uri server)
        {
            return server.GetLeftPart(UriPartial.Authority) + "/.default";
        }

        /// <summary>
        /// The handler of the connection, through the account's proxy (the system's when none),
        /// with TLS 1.2 only when IsEnableTls12.
        /// </summary>
        protected static HttpClientHandler Handler(BaseAccountSettings account, ICredentials credentials)
        {
            return new HttpClientHandler
            {
                Credentials = credentials,
                PreAuthenticate = true,
                Proxy = string.IsNullOrEmpty(account.Proxy) ? null : new WebProxy(account.Proxy),
                SslProtocols = account.IsEnableTls12 ? SslProtocols.Tls12 : SslProtocols.None
            };
        }

        /// <summary>
        /// The sign-in of the account's application (MsGraphTenantId, MsGraphClientId): with its
        /// client secret, by a device code (its message is reported) or by the user in a browser.
        /// </summary>
        protected TokenCredential Credential(BaseAccountSettings account, MsGraphAuthTypes authType, string clientSecret, string userName)
        {
            switch (authType)
            {
                case MsGraphAuthTypes.ClientCredentials:
                    return new ClientSecretCredential(account.MsGraphTenantId, account.MsGraphClientId, clientSecret);
                case MsGraphAuthTypes.DeviceCode:
                    return new DeviceCodeCredential(new DeviceCodeCredentialOptions
                    {
                        TenantId = account.MsGraphTenantId,
                        ClientId = account.MsGraphClientId,
                        DeviceCodeCallback = (code, ct) =>
                        {
                            Progress?.Report(code.Message);
                            return Task.CompletedTask;
                        }
                    });
                default:
                    return new InteractiveBrowserCredential(new InteractiveBrowserCredentialOptions { TenantId = account.MsGraphTenantId, ClientId = account.MsGraphClientId, LoginHint = userName });
            }
        }

        private static IEnumerable<MailFolder> AllFolders(IEnumerable<MailFolder> folders)
        {
            return folders.SelectMany(p => new[] { p }.Concat(AllFolders(p.Children)));
        }

        private static bool IsImportFolder(BaseAccountSettings account, MailFolder folder)
        {
            for (MailFolder f = folder; f != null; f = account.ImportRecursive ? f.Parent : null)
            {
                if (account.ImportAllMailFolders || account.MailFolders.Contains(account.UpdateFolderNameByAlias(f.FullPath), StringComparer.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
