using CECommon;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;

namespace SolveRia
{
    public abstract class AccountTypeMailViewModel : AccountTypeBaseViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="account">Account (and account type) being viewed.</param>
        /// <param name="accountType">Account (and account type) being viewed.</param>
        public AccountTypeMailViewModel(BaseAccountSettings account, AccountTypes accountType) : base(account, accountType)
        {
            AccountUsersVM = new MailAccountUsersViewModel(account);
            // The last argument is true here and false in the PST view model. It is the only
            // difference between the two folder trees.
            AccountFoldersVM = new MailAccountFoldersViewModel(account, account.MailFolders, true);
            AccountFolderAliasesVM = new MailAccountFolderAliasesViewModel(account);
        }

        #region properties

        /// <summary>
        /// Accounts viewmodel.
        /// </summary>
        public MailAccountUsersViewModel AccountUsersVM { get; set; }

        /// <summary>
        /// Account folder aliases viewmodel.
        /// </summary>
        public MailAccountFolderAliasesViewModel AccountFolderAliasesVM { get; set; }

        /// <summary>
        /// Account folders viewmodel.
        /// </summary>
        public MailAccountFoldersViewModel AccountFoldersVM { get; set; }

        /// <summary>
        /// Relevant name for treeview node.
        /// </summary>
        public override string Name { get { return AccountType.ToString(); } }

        /// <summary>
        /// Mail server host.
        /// </summary>
        public string HostName
        {
            get { return Account.HostName; }
            set
            {
                Account.HostName = value;
                OnPropertyChanged("HostName");
            }
        }

        /// <summary>
        /// Indicates mail user name.
        /// </summary>
        public string UserName
        {
            get 
            {
                // Only the first entry of MailAccountUsers is shown. The list must hold at least
                // one user or this throws.
                return Account.MailAccountUsers[0].UserName;
            }
            set
            {
                // Setting the name writes to the first user without creating one, so an empty user
                // list throws here too.
                Account.MailAccountUsers[0].UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Indicates mail user domain.
        /// </summary>
        public string Domain
        {
            get { return Account.Domain; }
            set
            {
                Account.Domain = value;
                OnPropertyChanged("Domain");
            }
        }

        /// <summary>
        /// Mail server port.
        /// </summary>
        public int Port
        {
            get { return Account.Port; }
            set
            {
                Account.Port = value;
                OnPropertyChanged("Port");
            }
        }

        /// <summary>
        /// Proxy setting.
        /// </summary>
        public string Proxy
        {
            get { return Account.Proxy; }
            set
            {
                Account.Proxy = value;
                OnPropertyChanged("Proxy");
            }
        }

        /// <summary>
        /// Checkbox to filter unread items only.
        /// </summary>
        public bool ImportUnreadOnly
        {
            get { return Account.ImportUnreadOnly; }
            set
            {
                Account.ImportUnreadOnly = value;
                OnPropertyChanged("ImportUnreadOnly");
            }
        }

        /// <summary>
        /// Dedicates how emails are retrieved: EWS, Graph.
        /// </summary>
        public ExchangeMailProtocols ExchangeMailProtocol
        {
            get { return Account.ExchangeMailProtocol; }
            set
            {
                Account.ExchangeMailProtocol = value;
                // Changing the protocol also changes which EWS, Graph and user controls are shown,
                // so their visibility notifications go out before the protocol change itself.
                RefreshProtocolProperties();
                OnPropertyChanged("ExchangeMailProtocol");
            }
        }

        /// <summary>
        /// Allowed Exchange mail protocols.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> ExchangeMailProtocolsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ExchangeMailProtocols>();
            }
        }

        /// <summary>
        /// EWS controls visibility.
        /// </summary>
        public Visibility EwsVisibility
        {
            get
            {
                if (ExchangeMailProtocol == ExchangeMailProtocols.Ews)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// MS Graph controls visibility.
        /// </summary>
        public Visibility MsGraphVisibility
        {
            get
            {
                if (ExchangeMailProtocol == ExchangeMailProtocols.MsGraph)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// MS Graph device code controls visibility.
        /// </summary>
        public Visibility MsGraphDeviceCodeVisibility
        {
            get
            {
                // Device-code controls appear only when Graph is the protocol. A stored DeviceCode
                // auth type stays hidden under EWS.
                if (ExchangeMailProtocol == ExchangeMailProtocols.MsGraph
                    && MsGraphAuthType == MsGraphAuthTypes.DeviceCode)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Dedicates how MS Graph authentication is performed.
        /// </summary>
        public MsGraphAuthTypes MsGraphAuthType
        {
            get { return Account.MsGraphAuthType; }
            set
            {
                Account.MsGraphAuthType = value;
                // The auth type affects device-code visibility and the user controls in
                // AccountUsersVM.
                RefreshMsGraphAuthProperties();
                OnPropertyChanged("MsGraphAuthType");
            }
        }

        /// <summary>
        /// Allowed MS Graph authentication types.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> MsGraphAuthTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MsGraphAuthTypes>();
            }
        }

        /// <summary>
        /// MS Graph tenant id.
        /// </summary>
        public string MsGraphTenantId
        {
            get { return Account.MsGraphTenantId; }
            set
            {
                Account.MsGraphTenantId = value;
                OnPropertyChanged("MsGraphTenantId");
            }
        }

        /// <summary>
        /// MS Graph client id.
        /// </summary>
        public string MsGraphClientId
        {
            get { return Account.MsGraphClientId; }
            set
            {
                Account.MsGraphClientId = value;
                OnPropertyChanged("MsGraphClientId");
            }
        }

        /// <summary>
        /// MS Graph client secret.
        /// </summary>
        public string MsGraphClientSecret
        {
            get { return Account.MsGraphClientSecret; }
            set
            {
                Account.MsGraphClientSecret = value;
                OnPropertyChanged("MsGraphClientSecret");
            }
        }

        /// <summary>
        /// Checkbox to determine is mail import is recursive.
        /// </summary>
        public bool ImportRecursive
        {
            get { return Account.ImportRecursive; }
            set 
            {
                Account.ImportRecursive = value;
                OnPropertyChanged("ImportRecursive");
            }
        }

        /// <summary>
        /// Enable Tls1.2 communication.
        /// </summary>
        public bool IsEnableTls12
        {
            get { return Account.IsEnableTls12; }
            set
            {
                Account.IsEnableTls12 = value;
                OnPropertyChanged("IsEnableTls12");
            }
        }

        /// <summary>
        /// Remove empty parent folders option.
        /// </summary>
        public bool IsRemoveEmptyParentFolder
        {
            get { return Account.RemoveEmptyParentFolder; }
            set
            {
                Account.RemoveEmptyParentFolder = value;
                OnPropertyChanged("IsRemoveEmptyParentFolder");
            }
        }

        /// <summary>
        /// Ignore previously processed emails.
        /// </summary>
        public bool IgnorePreviouslyProcessed
        {
            get { return Account.IgnorePreviouslyProcessed; }
            set
            {
                Account.IgnorePreviouslyProcessed = value;
                OnPropertyChanged("IgnorePreviouslyProcessed");
            }
        }

        /// <summary>
        /// Attachment type to import.
        /// </summary>
        public MailAttachmentTypes AttachmentType
        {
            get { return Account.AttachmentType; }
            set
            {
                Account.AttachmentType = value;
                OnPropertyChanged("AttachmentType");
            }
        }

        /// <summary>
        /// Dropdown list for attachement type filter.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> AttachmentTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MailAttachmentTypes>();
            }
        }

        /// <summary>
        /// Authentication type used for connection to the server.
        /// </summary>
        public ExchangeAuthTypes ExchangeAuthType
        {
            get { return Account.ExchangeAuthType; }
            set
            {
                Account.ExchangeAuthType = value;
                // The authentication choice decides which user, tenant and basic-auth fields
                // AccountUsersVM shows.
                RefreshMailUserVisibility();
                OnPropertyChanged("ExchangeAuthType");
            }
        }

        /// <summary>
        /// Dropdown list for exchange authentication options.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> ExchangeAuthTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ExchangeAuthTypes>();
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Refresh visibility of protocol controls.
        /// </summary>
        private void RefreshProtocolProperties()
        {
            OnPropertyChanged("EwsVisibility");
            OnPropertyChanged("MsGraphVisibility");
            // RefreshMsGraphAuthProperties already calls RefreshMailUserVisibility, so the user
            // notifications are raised twice. That is harmless.
            RefreshMsGraphAuthProperties();
            RefreshMailUserVisibility();
        }

        /// <summary>
        /// Refresh visibility of MS Graph authentication controls.
        /// </summary>
        private void RefreshMsGraphAuthProperties()
        {
            OnPropertyChanged("MsGraphDeviceCodeVisibility");
            RefreshMailUserVisibility();
        }

        /// <summary>
        /// Refresh visibility of mail user controls.
        /// </summary>
        private void RefreshMailUserVisibility()
        {
            // These property names belong to AccountUsersVM and are raised on it from here,
            // because its visibility depends on this account's protocol and auth settings.
            AccountUsersVM.OnPropertyChanged("IsBasicAuth");
            AccountUsersVM.OnPropertyChanged("IsTenantVisible");
            AccountUsersVM.OnPropertyChanged("IsUserVisible");
        }

        /// <summary>
        /// Update all folders.
        /// </summary>
        /// <param name="folders">All mail folders from Exchange.</param>
        internal void UpdateMailFolders(List<MailFolder> folders)
        {
            // The flat list of all folder paths is replaced entirely, then the tree is rebuilt
            // from it.
            Account.AllMailFolders = MailFoldersToString(folders);
            AccountFoldersVM.RefreshFolders();
        }

        /// <summary>
        /// Convert MailFolders to string list.
        /// </summary>
        /// <param name="mailFolders">List of MailFolders.</param>
        /// <returns>List with folders.</returns>
        public List<string> MailFoldersToString(List<MailFolder> mailFolders)
        {
            List<string> folders = new();
            if (mailFolders != null)
            {
                foreach (MailFolder folder in mailFolders)
                {
                    // Each folder can add several paths, so the result is flattened across all of
                    // them. A null input gives an empty list.
                    folders.AddRange(folder.FullPathString());
                }
            }
            return folders;
        }

        #endregion

        #region disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base is disposed before the child view models. AccountFolderAliasesVM is not
                // disposed, so its CollectionChanged handler stays attached.
                base.Dispose(true);
                if (AccountFoldersVM != null)
                {
                    AccountFoldersVM.Dispose();
                    AccountFoldersVM = null;
                }
                if (AccountUsersVM != null)
                {
                    AccountUsersVM.Dispose();
                    AccountUsersVM = null;
                }
            }
        }

        #endregion
    }

    public class AccountTypePstViewModel : AccountTypeBaseViewModel
    {
        #region variables

        private Telerik.Windows.Controls.DelegateCommand browseFolderCommand;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="account">Account being edited.</param>
        public AccountTypePstViewModel(BaseAccountSettings account, AccountTypes accountType) : base(account, accountType)
        {
            AccountFoldersVM = new MailAccountFoldersViewModel(account, account.MailFolders, false);
            AccountFolderAliasesVM = new MailAccountFolderAliasesViewModel(account);
        }

        #region properties

        /// <summary>
        /// Account folder aliases viewmodel.
        /// </summary>
        public MailAccountFolderAliasesViewModel AccountFolderAliasesVM { get; set; }

        /// <summary>
        /// Account folders viewmodel.
        /// </summary>
        public MailAccountFoldersViewModel AccountFoldersVM { get; set; }

        #endregion

        #region commands

        /// <summary>
        /// Command for browing to a folder.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand BrowseFolderCommand
        {
            get
            {
                if (browseFolderCommand == null)
                {
                    browseFolderCommand = new Telerik.Windows.Controls.DelegateCommand(
                        o =>
                        {
                            BrowseFolder();

                        },
                        o =>
                        {
                            return true;
                        });
                }

                return browseFolderCommand;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Browse for the import folder
        /// </summary>
        private void BrowseFolder()
        {
            CECommonUI.BrowseHandler bh = new();
            // The dialog starts in the current root only if that directory still exists. Otherwise
            // it opens at the browser's default location.
            if (!String.IsNullOrWhiteSpace(ImportRootFolder)
                && System.IO.Directory.Exists(ImportRootFolder))
            {
                bh.InitialDirectory = ImportRootFolder;
            }
            // The root is changed only when the dialog is confirmed. Cancelling keeps the old
            // value.
            if (bh.FolderBrowserDialog())
            {
                ImportRootFolder = bh.SelectedLocation;
            }
        }


        /// <summary>
        /// Update all folders.
        /// </summary>
        /// <param name="folders">All mail folders from Exchange.</param>
        internal void UpdateMailFolders(List<MailFolder> folders)
        {
            // The flat path list is rebuilt, and the folder tree is refreshed from it in the same
            // way as for mail accounts.
            Account.AllMailFolders = MailFoldersToString(folders);
            AccountFoldersVM.RefreshFolders();
        }

        /// <summary>
        /// Convert MailFolders to string list.
        /// </summary>
        /// <param name="mailFolders">List of MailFolders.</param>
        /// <returns>List with folders.</returns>
        public List<string> MailFoldersToString(List<MailFolder> mailFolders)
        {
            List<string> folders = new();
            if (mailFolders != null)
            {
                foreach (MailFolder folder in mailFolders)
                {
                    folders.AddRange(folder.FullPathString());
                }
            }
            return folders;
        }
        #endregion

        #region properties
        /// <summary>
        /// Import root folder.
        /// </summary>
        public string ImportRootFolder
        {
            // The PST root folder is stored in the account's HostName field, the same field that
            // holds the server host for mail accounts.
            get { return Account.HostName; }
            set
            {
                Account.HostName = value;
                OnPropertyChanged("ImportRootFolder");
            }
        }

        /// <summary>
        /// Indicates the filter pattern.
        /// </summary>
        public string FileNamePattern
        {
            get { return Account.FileNamePattern; }
            set
            {
                Account.FileNamePattern = value;
                OnPropertyChanged("FileNamePattern");
            }
        }

        /// <summary>
        /// Checkbox to determine is pst import is in the root folder only.
        /// </summary>
        public bool ImportPstRecursive
        {
            get { return Account.ImportPstRecursive; }
            set
            {
                Account.ImportPstRecursive = value;
                OnPropertyChanged("ImportPstRecursive");
            }
        }

        /// <summary>
        /// Checkbox to determine is mail import is recursive.
        /// </summary>
        public bool ImportRecursive
        {
            get { return Account.ImportRecursive; }
            set
            {
                Account.ImportRecursive = value;
                OnPropertyChanged("ImportRecursive");
            }
        }

        /// <summary>
        /// Checkbox to filter unread items only.
        /// </summary>
        public bool ImportUnreadOnly
        {
            get { return Account.ImportUnreadOnly; }
            set
            {
                Account.ImportUnreadOnly = value;
                OnPropertyChanged("ImportUnreadOnly");
            }
        }

        /// <summary>
        /// Should import be performed on all mail folders regardless of selection.
        /// </summary>
        public bool ImportAllMailFolders
        {
            get { return Account.ImportAllMailFolders; }
            set
            {
                Account.ImportAllMailFolders = value;
                OnPropertyChanged("ImportAllMailFolders");
            }
        }

        /// <summary>
        /// Indicates whether only the data from the container should be extracted.
        /// </summary>
        public bool ExtractContainerDataOnly
        {
            get { return Account.ExtractContainerDataOnly; }
            set
            {
                Account.ExtractContainerDataOnly = value;
                OnPropertyChanged("ExtractContainerDataOnly");
            }
        }

        /// <summary>
        /// Indicates whether .imp files are to be included or excluded
        /// </summary>
        public bool PreventImpFile
        {
            get { return Account.PreventImpFile; }
            set
            {
                Account.PreventImpFile = value;
                OnPropertyChanged("PreventImpFile");
            }
        }

        /// <summary>
        /// Indicates whether .err files are to be included or excluded
        /// </summary>
        public bool PreventErrFile
        {
            get { return Account.PreventErrFile; }
            set
            {
                Account.PreventErrFile = value;
                OnPropertyChanged("PreventErrFile");
            }
        }

        /// <summary>
        /// Attachment type to import.
        /// </summary>
        public MailAttachmentTypes AttachmentType
        {
            get
            {
                return Account.AttachmentType;
            }
            set
            {
                Account.AttachmentType = value;
                OnPropertyChanged("AttachmentType");
            }
        }

        /// <summary>
        /// Dropdown list for attachement type filter.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> AttachmentTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MailAttachmentTypes>();
            }
        }

        #endregion

        #region disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                // Only the folders view model is disposed. The aliases view model keeps its
                // handler.
                if (AccountFoldersVM != null)
                {
                    AccountFoldersVM.Dispose();
                    AccountFoldersVM = null;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Viewmodel for additional mail folder aliases.
    /// </summary>
    public class MailAccountFolderAliasesViewModel : ObservableObjectWithContext
    {
        #region variables

        private Telerik.Windows.Controls.DelegateCommand addAliasCommand;
        private Telerik.Windows.Controls.DelegateCommand removeAliasCommand;
        private BaseAccountSettings account;
        private MailFolderAlias selectedAlias;
        private RadObservableCollection<MailFolderAlias> aliases;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="account">Account with aliases.</param>
        public MailAccountFolderAliasesViewModel(BaseAccountSettings account)
        {
            this.account = account;
            // The Aliases getter fills the collection on first access, before this handler is
            // attached. The initial load therefore never writes back into
            // account.MailFolderAliases.
            Aliases.CollectionChanged += Users_CollectionChanged;
        }

        /// <summary>
        /// Aliases has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Users_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int listIndex;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The model list is kept in the same order as the observable collection. The
                    // item is removed first so it is not duplicated, then inserted at the position
                    // the UI collection gave it. Only the first new item is handled, so a
                    // multi-item Add mirrors just one.
                    listIndex = Aliases.IndexOf(e.NewItems[0] as MailFolderAlias);
                    account.MailFolderAliases.Remove(e.NewItems[0] as MailFolderAlias);
                    account.MailFolderAliases.Insert(listIndex, e.NewItems[0] as MailFolderAlias);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    account.MailFolderAliases.Remove(e.OldItems[0] as MailFolderAlias);
                    break;
                // Reset is ignored, so clearing the collection leaves account.MailFolderAliases
                // unchanged. This also covers the Reset that ResumeNotifications may raise after
                // the bulk load in LoadUsers.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Move and Replace are not mirrored into the account, so any such change
                    // throws here instead of letting the two lists drift apart.
                    throw (new Exception("Unhandled MailFolderAlias observablecollection action: " + e.Action.ToString()));
            }
        }

        #region properties

        /// <summary>
        /// Selected alias.
        /// </summary>
        public MailFolderAlias SelectedAlias
        {
            get { return selectedAlias; }
            set
            {
                selectedAlias = value;
                OnPropertyChanged("SelectedAlias");
            } 
        }

        /// <summary>
        /// Mail folder aliases collection.
        /// </summary>
        public RadObservableCollection<MailFolderAlias> Aliases
        {
            get
            {
                if (aliases == null)
                {
                    aliases = new RadObservableCollection<MailFolderAlias>();
                    // LoadUsers reads Aliases again. That is safe only because the field is
                    // assigned just above, so the getter does not re-enter this branch.
                    LoadUsers();
                }
                return aliases;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Fill mail folder alias observablecollection.
        /// </summary>
        private void LoadUsers()
        {
            // Notifications are suspended so the bulk copy does not raise one change per alias.
            Aliases.SuspendNotifications();

            foreach (MailFolderAlias folderAlias in account.MailFolderAliases)
            {
                Aliases.Add(folderAlias);
            }
            Aliases.ResumeNotifications();
        }

        #endregion

        #region commands

        /// <summary>
        /// Add folder alias comand.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand AddAliasCommand
        {
            get
            {
                if (addAliasCommand == null)
                {
                    addAliasCommand = new Telerik.Windows.Controls.DelegateCommand(
                        o =>
                        {
                            AddAlias();
                            
                        },
                        o =>
                        {
                            return true;
                        });
                }

                return addAliasCommand;
            }
        }

        /// <summary>
        /// Remove folder alias comand.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand RemoveAliasCommand
        {
            get
            {
                if (removeAliasCommand == null)
                {
                    removeAliasCommand = new Telerik.Windows.Controls.DelegateCommand(
                        o =>
                        {
                            RemoveAlias(o as MailFolderAlias);
                        },
                        o =>
                        {
                            return SelectedAlias != null;
                        });
                }

                return removeAliasCommand;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Adding a folder alias.
        /// </summary>
        protected void AddAlias()
        {
            // Each new alias starts from a placeholder text. Its semicolon-separated form suggests
            // several alias names go in one entry.
            Aliases.Add(new MailFolderAlias("FolderAlias1;FolderAlias2"));
        }

        /// <summary>
        /// Removing a folder alias.
        /// </summary>
        /// <param name="p">Mail folder alias to be removed.</param>
        private void RemoveAlias(MailFolderAlias p)
        {
            // A command parameter takes priority. The context menu passes null, so it falls back
            // to the selected alias.
            if (p != null)
            {
                Aliases.Remove(p);
            }
            else
            {
                Aliases.Remove(selectedAlias);
            }
        }
        #endregion

        #region context menu

        /// <summary>
        /// Handling context menu for the viewmodel.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("Add", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            // Remove is enabled only while an alias is selected, the same condition
            // RemoveAliasCommand uses.
            ContextMenuItems.Add(new ContextMenuItem("Remove", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedAlias != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        protected override void RunContext(string param)
        {
            // The parameter is compared case-insensitively against the ids "Add" and "Remove"
            // given in ComposeContextMenu. Any other value does nothing.
            switch (param.ToUpper())
            {
                case "ADD":
                    AddAlias();
                    break;
                case "REMOVE":
                    RemoveAlias(null);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                // This unhooks the handler so later changes to the collection no longer write into
                // the account. Reading Aliases here may still build it if it was never accessed.
                Aliases.CollectionChanged -= Users_CollectionChanged;
                SelectedAlias = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Viewmodel for mail folder.
    /// </summary>
    public class MailAccountFolderItemViewModel : CheckedTreeViewItemViewModel
    {
        #region variables

        private string folder;
        private int lvl;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent folder.</param>
        /// <param name="folder">Item folder.</param>
        /// <param name="lvl">Hierarchy level.</param>
        public MailAccountFolderItemViewModel(TreeViewItemViewModel parent, string folder, int lvl) : base(parent)
        {
            this.lvl = lvl;
            UpdateChildren(folder);
            // Children are built from the full path before this node's own prefix is assembled.
            // UpdateChildren only reads lvl and the path argument, never this.folder, so the order
            // is safe.
            string[] folders = folder.Split('/');
            // This keeps the first lvl+1 segments of the '/'-separated path. For example,
            // "Inbox/Projects/2024" at lvl 1 gives "Inbox/Projects". The path needs at least lvl+1
            // segments or folders[i] throws.
            for (int i = 0; i <= lvl; i++)
            {
                this.folder += (i == 0 ? "" : "/") + folders[i];
            }
        }

        #region properties

        /// <summary>
        /// Mail folder path.
        /// </summary>
        public string Folder 
        {
            get { return folder; }
            set
            {
                folder = value;
                OnPropertyChanged("Folder");
            }
        }

        /// <summary>
        /// Folder name.
        /// </summary>
        public string FolderName { get { return folder.Split('/')[lvl].Replace("§§§", "/"); } }

        /// <summary>
        /// Unfiltered folder name including the original "slash".
        /// </summary>
        public string FolderNameUnfiltered { get { return folder.Split('/')[lvl].Replace("§§§", "/"); } }

        #endregion

        #region methods

        /// <summary>
        /// Update children hierarchically.
        /// </summary>
        /// <param name="folderPath">Remaining path (children hierarchy)</param>
        protected internal void UpdateChildren(string folderPath)
        {
            // A child is created only when the path has a segment beyond this node's level.
            // "A/B/C" at lvl 1 adds or updates the child for "C", and at lvl 2 it stops.
            if (folderPath.Split('/').Length > (lvl + 1))
            {
                // Siblings are matched by FolderName, which has "§§§" turned back into "/". The
                // raw segment is unescaped the same way before comparing.
                if (Children.Any(p => (p as MailAccountFolderItemViewModel).FolderName.Equals(folderPath.Split('/')[lvl + 1].Replace("§§§", "/"))))
                {
                    (Children.First(p => (p as MailAccountFolderItemViewModel).FolderName.Equals(folderPath.Split('/')[lvl + 1].Replace("§§§", "/"))) as MailAccountFolderItemViewModel).UpdateChildren(folderPath);
                }
                else
                {
                    // The new child calls UpdateChildren from its own constructor, so the
                    // remaining deeper segments are built recursively in one step.
                    Children.Add(new MailAccountFolderItemViewModel(this, folderPath, lvl + 1));
                }
            }
        }

        /// <summary>
        /// Recurse all children to extract checked items
        /// </summary>
        /// <returns>List of checked items</returns>
        public List<string> GetCheckedItems()
        {
            List<string> checkedItems = new();
            
            // Both the checked node and its checked descendants are returned. A checked parent
            // does not stand in for its children, so a fully checked branch lists every level of
            // it.
            if (IsChecked)
            {
                // This stores the '/'-joined path prefix with "§§§" left in place, not the display
                // name.
                checkedItems.Add(folder);
            }

            foreach (MailAccountFolderItemViewModel child in Children)
            {
                checkedItems.AddRange(child.GetCheckedItems());
            }

            return checkedItems;
        }

        /// <summary>
        /// Updating check state.
        /// </summary>
        protected override void UpdateCheckState()
        {
            //find the foldersvm to update all folders
            TreeViewItemViewModel root = Parent;
            // The loop walks up until it reaches the folders view model. A node with no such
            // ancestor would reach a null Parent and throw, so every item must sit under a
            // MailAccountFoldersViewModel.
            while (!(root is MailAccountFoldersViewModel))
            {
                root = root.Parent;
            }
            (root as MailAccountFoldersViewModel).UpdateAccount();
        }
        #endregion
    }
}
