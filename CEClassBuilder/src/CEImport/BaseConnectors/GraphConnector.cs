using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;
using Microsoft.Graph;
using Microsoft.Graph.Authentication;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item;
using Microsoft.Kiota.Abstractions.Serialization;
using MailFolder = CEImport.Settings.MailFolder;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Reads Exchange mailboxes through MS Graph.
    /// </summary>
    public class GraphConnector : BaseMailConnector
    {
        private GraphServiceClient client;
        private UserItemRequestBuilder mailbox;

        public GraphConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// Connects to the Graph service at the account's HostName (version v1.0 when it gives no
        /// path) as the account's MsGraphAuthType signs in, for the user's Mailbox (its UserName
        /// when empty).
        /// </summary>
        protected override void Connect(BaseAccountSettings account, MailAccountUser user)
        {
            Uri server = ServerUri(account, "v1.0");
            var authentication = new AzureIdentityAuthenticationProvider(Credential(account, account.MsGraphAuthType, account.MsGraphClientSecret, user.UserName), new[] { server.Host }, null, true, Scope(server));
            client = new GraphServiceClient(GraphClientFactory.Create(finalHandler: Handler(account, null)), authentication, server.ToString());
            mailbox = client.Users[string.IsNullOrEmpty(user.Mailbox) ? user.UserName : user.Mailbox];
        }

        protected override List<MailFolder> ListFolders()
        {
            var folders = new List<MailFolder>();
            AddFolders(null, folders, mailbox.MailFolders.GetAsync(p => p.QueryParameters.Top = 100, Ct).GetAwaiter().GetResult());
            return folders;
        }

        protected override IEnumerable<(string Id, DateTime Received, bool IsRead)> ListMails(MailFolder folder)
        {
            MessageCollectionResponse page = mailbox.MailFolders[folder.Id].Messages.GetAsync(p =>
            {
                p.QueryParameters.Select = new[] { "id", "receivedDateTime", "isRead" };
                p.QueryParameters.Top = 500;
            }, Ct).GetAwaiter().GetResult();
            return ReadAll<Message, MessageCollectionResponse>(page).Select(p => (p.Id, p.ReceivedDateTime?.LocalDateTime ?? DateTime.MinValue, p.IsRead == true));
        }

        protected override Stream ReadMime(string id)
        {
            return mailbox.Messages[id].Content.GetAsync(cancellationToken: Ct).GetAwaiter().GetResult();
        }

        public override void Disconnect()
        {
            client?.Dispose();
            client = null;
        }

        /// <summary>
        /// Adds the folders of the page (and of the pages after it) to the parent, or to folders
        /// when at the top, each with its sub folders.
        /// </summary>
        private void AddFolders(MailFolder parent, List<MailFolder> folders, MailFolderCollectionResponse page)
        {
            foreach (Microsoft.Graph.Models.MailFolder found in ReadAll<Microsoft.Graph.Models.MailFolder, MailFolderCollectionResponse>(page))
            {
                var folder = new MailFolder(found.DisplayName, parent) { Id = found.Id };
                if (parent == null)
                    folders.Add(folder);
                if (found.ChildFolderCount > 0)
                    AddFolders(folder, folders, mailbox.MailFolders[found.Id].ChildFolders.GetAsync(p => p.QueryParameters.Top = 100, Ct).GetAwaiter().GetResult());
            }
        }

        /// <summary>
        /// The items of the page and of the pages after it.
        /// </summary>
        private List<T> ReadAll<T, TPage>(TPage page) where TPage : IParsable, IAdditionalDataHolder, new()
        {
            var items = new List<T>();
            PageIterator<T, TPage>.CreatePageIterator(client, page, p =>
            {
                items.Add(p);
                return true;
            }).IterateAsync(Ct).GetAwaiter().GetResult();
            return items;
        }
    }
}
