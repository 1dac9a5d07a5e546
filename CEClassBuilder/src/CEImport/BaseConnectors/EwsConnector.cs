/*
 * Reads an Exchange mailbox for BaseMailConnector by posting hand-built SOAP envelopes over one
 * HttpClient. Connect sets the state that every later Call shares: the server address, the client,
 * an optional token credential, the SOAP header and the mailbox element. Connect must therefore
 * run before ListFolders, ListMails or ReadMime, and Disconnect disposes the client afterwards.
 * ListFolders rebuilds the folder tree from one flat, deep FindFolder answer, ListMails pages
 * through FindItem 500 items at a time, and ReadMime decodes the base64 MIME content that GetItem
 * returns. Call wraps every operation and turns SOAP faults and error responses into exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Azure.Core;
using CEClassBuilder;
using CECommon;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Reads Exchange mailboxes through EWS (Exchange Web Services): SOAP over HTTPS.
    /// </summary>
    public class EwsConnector : BaseMailConnector
    {
        /// <summary>
        /// Call declares these namespaces as the soap, t and m prefixes of each envelope, and the
        /// answers are searched with them, so operation strings must use those same prefixes.
        /// </summary>
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";
        private static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";

        /// <summary>
        /// Created by Connect and disposed and cleared by Disconnect; Call fails when it is null.
        /// </summary>
        private HttpClient client;
        private Uri server;
        /// <summary>
        /// Call adds a bearer token only when this is set; Connect assigns it only for the token
        /// sign-ins, not for Basic.
        /// </summary>
        private TokenCredential credential;
        /// <summary>
        /// Holds the fixed server version element, to which Connect appends the impersonation
        /// element for ClientCredentials.
        /// </summary>
        private string header;
        /// <summary>
        /// Stays empty when the user reads their own mailbox; otherwise it is placed inside
        /// FindFolder's DistinguishedFolderId to address the other mailbox.
        /// </summary>
        private string mailboxElement;

        public EwsConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// Connects to the account's HostName (EWS/Exchange.asmx when it gives no path). Basic
        /// signs in with the user's name, password and the account's Domain (the Windows user when
        /// IsWindowsAuthentication); OAuth2 signs the user in, ClientCredentials the account's
        /// application with the user's ClientSecret, impersonating the user's mailbox. A Mailbox
        /// of the user is read instead of the user's own.
        /// </summary>
        protected override void Connect(BaseAccountSettings account, MailAccountUser user)
        {
            server = ServerUri(account, "EWS/Exchange.asmx");
            // The address is escaped because it is concatenated into XML; it is the Mailbox when
            // set and the UserName otherwise, and both the mailbox element and the impersonation
            // element use it.
            string smtp = SecurityElement.Escape(string.IsNullOrEmpty(user.Mailbox) ? user.UserName : user.Mailbox);
            mailboxElement = string.IsNullOrEmpty(user.Mailbox) ? "" : "<t:Mailbox><t:EmailAddress>" + smtp + "</t:EmailAddress></t:Mailbox>";
            header = "<t:RequestServerVersion Version=\"Exchange2013\"/>";
            if (account.ExchangeAuthType == ExchangeAuthTypes.Basic)
            {
                // Under Windows authentication the process's default network credentials are sent;
                // otherwise the user's name and password with the account's Domain.
                client = new HttpClient(Handler(account, user.IsWindowsAuthentication ? CredentialCache.DefaultNetworkCredentials : new NetworkCredential(user.UserName, user.PassWord, account.Domain)));
                return;
            }
            // This handler carries no credentials, because sign-in here is a bearer token that
            // Call adds to each request.
            client = new HttpClient(Handler(account, null));
            bool application = account.ExchangeAuthType == ExchangeAuthTypes.ClientCredentials;
            // Any type other than ClientCredentials falls to Credential's default branch, a
            // browser sign-in with the user's name as the login hint.
            credential = Credential(account, application ? MsGraphAuthTypes.ClientCredentials : MsGraphAuthTypes.Delegated, user.ClientSecret, user.UserName);
            // An application token acts for no mailbox, so EWS is told by SMTP address which user
            // to act as.
            if (application)
                header += "<t:ExchangeImpersonation><t:ConnectingSID><t:SmtpAddress>" + smtp + "</t:SmtpAddress></t:ConnectingSID></t:ExchangeImpersonation>";
        }

        /// <summary>
        /// All folders below the mailbox's top of information store (FindFolder, deep).
        /// </summary>
        protected override List<MailFolder> ListFolders()
        {
            // A Deep traversal returns every folder under the message root as one flat list;
            // DisplayName and ParentFolderId are requested so that the tree can be rebuilt below.
            XDocument xml = Call("<m:FindFolder Traversal=\"Deep\"><m:FolderShape><t:BaseShape>IdOnly</t:BaseShape><t:AdditionalProperties>"
                + "<t:FieldURI FieldURI=\"folder:DisplayName\"/><t:FieldURI FieldURI=\"folder:ParentFolderId\"/></t:AdditionalProperties></m:FolderShape>"
                + "<m:ParentFolderIds><t:DistinguishedFolderId Id=\"msgfolderroot\">" + mailboxElement + "</t:DistinguishedFolderId></m:ParentFolderIds></m:FindFolder>");
            List<XElement> found = xml.Descendants(T + "Folder").ToList();
            // Folders are keyed by FolderId; ToDictionary throws if the answer repeats an id.
            Dictionary<string, MailFolder> folders = found.ToDictionary(p => IdOf(p, "FolderId"), p => new MailFolder((string)p.Element(T + "DisplayName"), null) { Id = IdOf(p, "FolderId") });
            foreach (XElement element in found)
            {
                // A folder with no ParentFolderId maps to the empty key, since TryGetValue would
                // throw on null; a parent that is not in the list, such as the message root,
                // leaves the folder at the top.
                if (folders.TryGetValue(IdOf(element, "ParentFolderId") ?? "", out MailFolder parent))
                {
                    MailFolder folder = folders[IdOf(element, "FolderId")];
                    folder.Parent = parent;
                    parent.Children.Add(folder);
                }
            }
            // Only folders that found no parent are returned; the others are reached through
            // Children.
            return folders.Values.Where(p => p.Parent == null).ToList();
        }

        /// <summary>
        /// The items of the folder (FindItem), page by page.
        /// </summary>
        protected override IEnumerable<(string Id, DateTime Received, bool IsRead)> ListMails(MailFolder folder)
        {
            var mails = new List<(string Id, DateTime Received, bool IsRead)>();
            // For example, 1200 items are read at offsets 0, 500 and 1000, and the third answer
            // marks the last item as included.
            for (int offset = 0; ;)
            {
                XDocument xml = Call("<m:FindItem Traversal=\"Shallow\"><m:ItemShape><t:BaseShape>IdOnly</t:BaseShape><t:AdditionalProperties>"
                    + "<t:FieldURI FieldURI=\"item:DateTimeReceived\"/><t:FieldURI FieldURI=\"message:IsRead\"/></t:AdditionalProperties></m:ItemShape>"
                    + "<m:IndexedPageItemView MaxEntriesReturned=\"500\" Offset=\"" + offset + "\" BasePoint=\"Beginning\"/>"
                    + "<m:ParentFolderIds><t:FolderId Id=\"" + folder.Id + "\"/></m:ParentFolderIds></m:FindItem>");
                // First throws when the answer holds no RootFolder.
                XElement root = xml.Descendants(M + "RootFolder").First();
                // Times are made local to match the account's date range; a missing receive time
                // becomes DateTime.MinValue, and a missing IsRead counts as unread.
                mails.AddRange(root.Element(T + "Items").Elements().Select(p => (IdOf(p, "ItemId"), ((DateTime?)p.Element(T + "DateTimeReceived"))?.ToLocalTime() ?? DateTime.MinValue, (bool?)p.Element(T + "IsRead") ?? false)));
                // The loop also ends when the attribute is missing, so only an explicit false asks
                // for another page.
                if ((bool?)root.Attribute("IncludesLastItemInRange") != false)
                    return mails;
                // The next page starts at the offset the server reports.
                offset = (int)root.Attribute("IndexedPagingOffset");
            }
        }

        /// <summary>
        /// The item's MIME content (GetItem with IncludeMimeContent).
        /// </summary>
        protected override Stream ReadMime(string id)
        {
            XDocument xml = Call("<m:GetItem><m:ItemShape><t:BaseShape>IdOnly</t:BaseShape><t:IncludeMimeContent>true</t:IncludeMimeContent></m:ItemShape>"
                + "<m:ItemIds><t:ItemId Id=\"" + id + "\"/></m:ItemIds></m:GetItem>");
            // The first MimeContent element's text is base64; the caller receives the decoded
            // bytes as a new stream and disposes it.
            return new MemoryStream(Convert.FromBase64String((string)xml.Descendants(T + "MimeContent").First()));
        }

        public override void Disconnect()
        {
            // Clearing the field makes a second Disconnect harmless.
            client?.Dispose();
            client = null;
        }

        private static string IdOf(XElement element, string name)
        {
            // Returns null when the child element is missing, which ListFolders maps to an empty
            // key.
            return (string)element.Element(T + name)?.Attribute("Id");
        }

        /// <summary>
        /// Posts the operation to the server and returns its answer; a SOAP fault or a response of
        /// class Error is thrown with its message.
        /// </summary>
        private XDocument Call(string operation)
        {
            string envelope = "<soap:Envelope xmlns:soap=\"" + Soap + "\" xmlns:t=\"" + T + "\" xmlns:m=\"" + M + "\"><soap:Header>" + header
                + "</soap:Header><soap:Body>" + operation + "</soap:Body></soap:Envelope>";
            using (var request = new HttpRequestMessage(HttpMethod.Post, server) { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") })
            {
                // A token is fetched for every request, with the scope from Scope, the server's
                // authority followed by "/.default".
                if (credential != null)
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", credential.GetToken(new TokenRequestContext(new[] { Scope(server) }), Ct).Token);
                using (HttpResponseMessage response = client.Send(request, Ct))
                {
                    // EWS sends SOAP faults with status 500, so that status is parsed for its
                    // faultstring instead of being thrown at once; any other failing status throws
                    // here.
                    if (response.StatusCode != HttpStatusCode.InternalServerError)
                        response.EnsureSuccessStatusCode();
                    XDocument xml = XDocument.Load(response.Content.ReadAsStream(Ct));
                    // The first message wins: SOAP faults come first, then the MessageText of any
                    // element whose ResponseClass is Error.
                    string error = xml.Descendants(Soap + "Fault").Select(p => (string)p.Element("faultstring"))
                        .Concat(xml.Descendants().Where(p => (string)p.Attribute("ResponseClass") == "Error").Select(p => (string)p.Element(M + "MessageText")))
                        .FirstOrDefault();
                    if (error != null)
                        throw new InvalidOperationException("EWS: " + error);
                    return xml;
                }
            }
        }
    }
}
