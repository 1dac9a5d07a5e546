/*
 * Presents one import account as an editable node in a settings tree, passing most property reads
 * and writes straight through to the underlying BaseAccountSettings and raising change
 * notifications for the bound UI. Changing the account type runs RefreshAccountType, which clears
 * fields the new type does not use and swaps in a matching type-specific editor. The server picker
 * list is built from licensed servers, the account's own assignments and installed Windows
 * services. The node also opens a connection-test dialog, builds its single rules-flow child, and
 * asks its parent to remove or copy it from the context menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using CECommon;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public sealed class AccountPropertiesViewModel : TreeViewItemViewModel
    {
        private RadObservableCollection<string> serverList;
        private AccountTypeBaseViewModel accountTypeVm;
        private bool includeRuleMatching = true;
        private bool includeAllUsers;
        private ProfileStringSelectViewModel stufImportSettingsVm;
        private DelegateCommand testConnectionCommand;

        /// <summary>
        /// The API field editor is built here, before Initialize runs, because on this first call
        /// BaseAccount is still null and Initialize skips its rebuild branch.
        /// </summary>
        public AccountPropertiesViewModel(BaseAccountSettings account, TreeViewItemViewModel parent, CEBaseSettings settings) : base(parent, false)
        {
            Icon = "/SolveRia;component/Images/a.account.png";
            IsDraggable = true;
            ApiImportFieldsVm = new ApiImportFieldsViewModel(account, this);
            Initialize(account, parent, settings);
        }

        /// <summary>
        /// Can be called again to point this node at another account; the type editor is always
        /// rebuilt through RefreshAccountType at the end.
        /// </summary>
        public void Initialize(BaseAccountSettings account, TreeViewItemViewModel parent, CEBaseSettings settings)
        {
            Settings = settings;
            Parent = parent;

            // Only on reuse with a different account are the API fields rebuilt and the cached
            // Stuf profile selector dropped, so its getter recreates it against the new account.
            if (BaseAccount != null && BaseAccount != account)
            {
                ApiImportFieldsVm = new ApiImportFieldsViewModel(account, this);
                OnPropertyChanged("ApiImportFieldsVm");
                BaseAccount = account;
                StufImportSettingsVm = null;
            }

            BaseAccount = account;

            RefreshAccountType();
        }

        public string Description
        {
            get => BaseAccount.Description;
            set
            {
                BaseAccount.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public CEBaseSettings Settings { get; set; }
        public BaseAccountSettings BaseAccount { get; set; }

        public override string Name
        {
            get => BaseAccount.Name;
            set
            {
                // Both checks ignore case, so renaming "Main" to "MAIN" changes nothing and raises
                // no notification, and a name that matches any entry in the static account list is
                // rejected with an error message instead.
                if (!BaseAccount.Name.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    if (!CEBaseSettings.AccountList.Any(p => p.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                    {
                        BaseAccount.Name = value;
                        OnPropertyChanged("Name");
                    }
                    else
                    {
                        CECommonUI.MessageHandler.SendError.Invoke("An account with this name already exists.");
                    }

                }
            }
        }

        public int MaxImportsPerPolling
        {
            get => BaseAccount.MaxImportsPerPolling;
            set
            {
                BaseAccount.MaxImportsPerPolling = value;
                OnPropertyChanged("MaxImportsPerPolling");
            }
        }

        public bool IsApiVisible
        {
            get => BaseAccount.IsApiVisible;
            set
            {
                BaseAccount.IsApiVisible = value;
                // ApiSettingsVisibility is derived from this flag, so it must be announced as well
                // for the bound panel to show or hide.
                OnPropertyChanged("IsApiVisible");
                OnPropertyChanged("ApiSettingsVisibility");
            }
        }

        /// <summary>
        /// Sorted before joining, so assigned services ["B", "A"] read as "A; B".
        /// </summary>
        public string ServicesString => string.Join("; ", BaseAccount.AssignedServices.OrderBy(p => p));

        /// <summary>
        /// Returns the account's own list, so edits through this property change the account
        /// directly.
        /// </summary>
        public List<string> SelectedServers => BaseAccount.AssignedServices;

        public DateTime MaxDateReceived
        {
            get => BaseAccount.MaxDateReceived;
            set
            {
                BaseAccount.MaxDateReceived = value;
                OnPropertyChanged("MaxDateReceived");
            }
        }

        public DateTime? MaxDateReceivedTo
        {
            get
            {
                // A stored upper bound with a year after 2050 is reported as null; a null written
                // back is ignored and keeps the stored date.
                if (BaseAccount.MaxDateReceivedTo.Year > 2050)
                {
                    return null;
                }
                else
                {
                    return BaseAccount.MaxDateReceivedTo;
                }
            }
            set
            {
                if (value.HasValue)
                {
                    BaseAccount.MaxDateReceivedTo = value.Value;
                    OnPropertyChanged("MaxDateReceivedTo");
                }
            }
        }

        public RadObservableCollection<string> ServerList
        {
            get
            {
                // The list instance is kept so bindings stay attached, but its contents are
                // rebuilt from GetAllServices on every read.
                serverList ??= [];

                serverList.Clear();
                serverList.AddRange(GetAllServices());

                return serverList;
            }
        }

        public bool Enabled
        {
            get => BaseAccount.Enabled;
            set
            {
                BaseAccount.Enabled = value;
                OnPropertyChanged("Enabled");
                OnPropertyChanged("TreeIconOpacity");
            }
        }

        /// <summary>
        /// Fully opaque when enabled, 0.4 when disabled; the Enabled setter raises this property
        /// too.
        /// </summary>
        public float TreeIconOpacity => BaseAccount.Enabled ? 1 : 0.4f;

        public static IEnumerable<KeyValuePair<string, string>> AccountTypesList => EnumHelper.GetAllValuesAndDescriptions<AccountTypes>();

        public AccountTypes AccountType
        {
            get => BaseAccount.AccountType;
            set
            {
                BaseAccount.AccountType = value;
                OnPropertyChanged("AccountType");
                RefreshAccountType();
            }
        }
        public AccountTypeBaseViewModel AccountTypeVm
        {
            get => accountTypeVm;
            set
            {
                accountTypeVm = value;
                OnPropertyChanged("AccountTypeVm");
            }
        }
        public ApiImportFieldsViewModel ApiImportFieldsVm { get; set; }

        /// <summary>
        /// Only Exchange accounts show the "all users" option, and it is re-evaluated whenever
        /// RefreshAccountType runs.
        /// </summary>
        public Visibility IncludeAllUsersVisibility
        {
            get
            {
                if (AccountType == AccountTypes.Exchange)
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
        /// These two test options live only in this view model and are not written to the account;
        /// rule matching defaults to on, all users to off.
        /// </summary>
        public bool IncludeRuleMatching
        {
            get => includeRuleMatching;
            set
            {
                includeRuleMatching = value;
                OnPropertyChanged("IncludeRuleMatching");
            }
        }
        public bool IncludeAllUsers
        {
            get => includeAllUsers;
            set
            {
                includeAllUsers = value;
                OnPropertyChanged("IncludeAllUsers");
            }
        }

        /// <summary>
        /// Stuf imports have no connection test, so the button is hidden for them.
        /// </summary>
        public Visibility TestConnectionVisibility
        {
            get
            {
                if (BaseAccount.AccountType != AccountTypes.StufImport)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public ProfileStringSelectViewModel StufImportSettingsVm
        {
            get
            {
                // Built lazily and only when Stuf profiles exist; otherwise null is returned and
                // creation is tried again on the next read.
                if (stufImportSettingsVm == null && ProfilesCollection.StufImportSettingsProfiles != null && ProfilesCollection.StufImportSettingsProfiles.Count > 0)
                {
                    stufImportSettingsVm = new ProfileStringSelectViewModel("Stuf Import Settings", ProfilesCollection.StufImportSettingsProfiles, BaseAccount.StufImportSettings, typeof(StufImportViewModel), BaseAccount, this);
                }

                return stufImportSettingsVm;
            }
            set
            {
                stufImportSettingsVm = value;
                OnPropertyChanged("StufImportSettingsVm");
            }
        }

        public Visibility ApiSettingsVisibility => IsApiVisible ? Visibility.Visible : Visibility.Collapsed;

        public DelegateCommand TestConnectionCommand
        {
            get
            {
                // Created once and always executable.
                testConnectionCommand ??= new DelegateCommand(p => { TestConnection(); }, p => true);

                return testConnectionCommand;
            }
        }

        /// <summary>
        /// Combines a global "[ALL]" entry, an "[ALL]" and a "[1]" entry for each licensed server,
        /// and any non-blank assigned service not already present, then adds entries for locally
        /// installed services before sorting.
        /// </summary>
        private List<string> GetAllServices()
        {
            List<string> serverList = [];

            serverList.Add("[ALL]");

            foreach (var item in LicenseSettings.Servers)
            {
                serverList.Add($"{item.Name}[ALL]");
                serverList.Add($"{item.Name}[1]");
            }

            foreach (var item in BaseAccount.AssignedServices)
            {
                if (!serverList.Contains(item) && !string.IsNullOrWhiteSpace(item))
                {
                    serverList.Add(item);
                }
            }

            ServiceController[] services = ServiceController.GetServices();
            string serviceName = "CEImportService";

            // Every installed service whose name begins with the import service name yields an
            // entry for the local server.
            foreach (var item in services)
            {
                if (item.ServiceName.StartsWith(serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    // The suffix after the last underscore becomes the index: "CEImportService_2"
                    // gives "[2]"; a name with no underscore returns the whole name, which is
                    // longer than two characters, so it gives "[1]", as does a suffix like "123".
                    string index = item.ServiceName.Split('_').Last();

                    if (index.Length > 2)
                    {
                        index = "[1]";
                    }
                    else
                    {
                        index = $"[{index}]";
                    }

                    if (!serverList.Any(s => s.Equals(CEImport.Settings.LicenseSettings.ServerName + index, StringComparison.OrdinalIgnoreCase)) &&
                        !serverList.Contains(CEImport.Settings.LicenseSettings.ServerName + index))
                    {
                        serverList.Add(CEImport.Settings.LicenseSettings.ServerName + index);
                    }
                }
            }

            // Sorted with the default string comparer.
            serverList.Sort();
            return serverList;
        }

        /// <summary>
        /// Each type first clears the account fields it does not use, so switching type discards
        /// data such as mail users and domain, then installs the matching editor; Stuf imports get
        /// no editor, and any other type throws.
        /// </summary>
        public void RefreshAccountType()
        {
            switch (BaseAccount.AccountType)
            {
                case AccountTypes.Exchange:
                    AccountTypeVm = new AccountTypeExchangeViewModel(BaseAccount, AccountTypes.Exchange);
                    break;

                case AccountTypes.Filesystem:
                    BaseAccount.MailAccountUsers.Clear();
                    BaseAccount.MailFolderAliases.Clear();
                    BaseAccount.MailFolders.Clear();
                    BaseAccount.Domain = null;
                    AccountTypeVm = new AccountTypeFileSystemViewModel(BaseAccount, AccountTypes.Filesystem);
                    break;

                case AccountTypes.Pst:
                    BaseAccount.MailAccountUsers.Clear();
                    BaseAccount.MailFolderAliases.Clear();
                    BaseAccount.Domain = null;
                    AccountTypeVm = new AccountTypePstViewModel(BaseAccount, AccountTypes.Pst);
                    break;

                case AccountTypes.StufImport:
                    BaseAccount.HostName = null;
                    BaseAccount.MailAccountUsers.Clear();
                    BaseAccount.MailFolderAliases.Clear();
                    BaseAccount.Domain = null;
                    AccountTypeVm = null;
                    break;
                default:
                    throw new Exception("Unhandled account type: " + BaseAccount.AccountType.ToString());
            }

            // Both visibilities depend on the account type and are recomputed by the view after
            // these notifications.
            OnPropertyChanged("IncludeAllUsersVisibility");
            OnPropertyChanged("TestConnectionVisibility");
        }

        public override void LoadChildren()
        {
            // Notifications are paused so the clear and add reach the tree as one refresh; the
            // only child is the rules flow for this account.
            Children.SuspendNotifications();
            Children.Clear();

            RulesflowViewModel rules = new(BaseAccount, this);
            Children.Add(rules);

            Children.ResumeNotifications();
        }

        /// <summary>
        /// Exchange and PST pass the "all users" choice, while file-system tests always pass false;
        /// other types, including Stuf imports whose button is hidden, throw.
        /// </summary>
        protected void TestConnection()
        {
            AccountConnectionTestView win = null;

            switch (AccountType)
            {
                case AccountTypes.Exchange:
                case AccountTypes.Pst:
                    var viewModels = new AccountConnectionTestViewModel(AccountTypeVm, Settings.FolderSettings.TempFolder, AccountType);
                    win = new AccountConnectionTestView(viewModels);
                    // The test is started on the view model after the window is built and before
                    // it is shown.
                    viewModels.TestConnection(BaseAccount, IncludeRuleMatching, IncludeAllUsers);
                    break;

                case AccountTypes.Filesystem:
                    var viewModelf = new AccountConnectionTestViewModel(AccountTypeVm, Settings.FolderSettings.TempFolder, AccountType);
                    win = new AccountConnectionTestView(viewModelf);
                    viewModelf.TestConnection(BaseAccount, IncludeRuleMatching, false);
                    break;

                default:
                    throw new Exception("Unhandled account type: " + AccountType.ToString());
            }

            // The dialog is owned by the application's first window and blocks until closed.
            win.Owner = Application.Current.Windows[0];
            win.ShowDialog();
        }

        public override void ComposeContextMenuTree()
        {
            ContextMenuItems.Clear();

            // Only the remove entry is offered here; its key matches the case in RunContext.
            ContextMenuItems.Add(new ContextMenuItem("REMOVEACCOUNT", SolveRia.Properties.Resources.ContextMenu_Remove, RunContextCommand, true, "/SolveRia;component/Images/a.cancel.png"));
        }

        protected override void RunContext(string param)
        {
            // Marking this node as selected first lets the parent's remove or copy act on it; the
            // key is matched in upper case and unknown keys are ignored.
            var parent = Parent as BaseAccountsViewModel;
            parent.SelectedAccountSettings = this;

            switch (param.ToUpper())
            {
                case "REMOVEACCOUNT":
                    parent.RemoveAccount();
                    break;

                case "COPYACCOUNT":
                    parent.CopyAccount();
                    break;

                default:
                    return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Base disposal runs first, then the type editor and the rules-flow children.
                base.Dispose(true);

                // The type editor and the rules flow are created by this node, so they are
                // disposed together with it.
                AccountTypeVm?.Dispose();
                foreach (TreeViewItemViewModel child in Children)
                    child.Dispose();
            }
        }
    }
}
