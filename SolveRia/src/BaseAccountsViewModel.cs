/*
 * Shows the account list as a tree node whose children are AccountPropertiesViewModel items, and
 * keeps the static CEBaseSettings.AccountList in step with those children. Changes to Children
 * reach accounts_CollectionChanged, which edits AccountList and then refreshes NameSuffix.
 * AddAccount and RemoveAccount change the list only by adding or removing children, and
 * LoadChildren rebuilds the children from the list. The context menus feed command strings to
 * RunContext, which dispatches to add, remove, edit, copy and paste. Copy and paste sit behind
 * IsCopyPasteEnabled, which is false, so those paths return without touching the clipboard.
 */
using CECommon;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;

namespace SolveRia
{
    public class BaseAccountsViewModel : TreeViewItemViewModel
    {
        #region Public Properties

        /// <summary>
        /// Constant false switch; with it, CanPasteAccount returns false and CopyAccount and
        /// PasteAccount return before reaching the clipboard.
        /// </summary>
        internal static bool IsCopyPasteEnabled => false;
        /// <summary>
        /// Static, so a handler subscribed once hears EDIT requests from every instance; the sender
        /// is the chosen child and the event args are null.
        /// </summary>
        public static event AccountPropertiesClickedHandler AccountPropertiesClicked;

        public BaseAccountsViewModel(CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            Settings = settings;
            Name = Resources.AccountView_Title;
            Icon = "/SolveRia;component/Images/a.accounts.png";
            // Hooking Children here makes every later add or remove in the tree mirror into
            // AccountList.
            Children.CollectionChanged += new NotifyCollectionChangedEventHandler(accounts_CollectionChanged);
        }

        private void accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Appending a child as the third item gives index 2, so its BaseAccount is
                    // removed from wherever it sat in AccountList and reinserted at position 2;
                    // list order then follows tree order, and removing first avoids a duplicate
                    // entry. Only the first of NewItems is handled.
                    int index = Children.IndexOf(e.NewItems[0] as AccountPropertiesViewModel);
                    CEBaseSettings.AccountList.Remove(((AccountPropertiesViewModel)e.NewItems[0]).BaseAccount);
                    CEBaseSettings.AccountList.Insert(index, ((AccountPropertiesViewModel)e.NewItems[0]).BaseAccount);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    AccountPropertiesViewModel account = e.OldItems[0] as AccountPropertiesViewModel;
                    CEBaseSettings.AccountList.Remove(account.BaseAccount);
                    break;
                // Reset, as raised by Clear, leaves AccountList untouched, so clearing the tree
                // does not empty the stored accounts.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Move and Replace actions land here and throw.
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
            // Refreshes the count shown beside the node title after any handled change.
            OnPropertyChanged("NameSuffix");
        }

        public string NameSuffix
        {
            get
            {
                // With three accounts this yields " (3)"; it counts AccountList, not Children.
                return " (" + CEBaseSettings.AccountList.Count.ToString() + ")";
            }
        }

        /// <summary>
        /// Passed on to each AccountPropertiesViewModel this node creates.
        /// </summary>
        private CEBaseSettings Settings { get; set; }

        private AccountPropertiesViewModel selectedAccount;
        public AccountPropertiesViewModel SelectedAccountSettings
        {
            get { return selectedAccount; }
            set
            {
                selectedAccount = value;
                OnPropertyChanged("SelectedAccountSettings");
            }
        }

        /// <summary>
        /// Reads and writes the static list shared by all instances; setting it does not rebuild
        /// Children, so LoadChildren must run before the tree shows the new list.
        /// </summary>
        public List<BaseAccountSettings> AccountList
        {
            get { return CEBaseSettings.AccountList; }
            set
            {
                CEBaseSettings.AccountList = value;
                OnPropertyChanged("AccountList");
            }
        }

        public bool CanPasteAccount
        {
            get
            {
                if (!IsCopyPasteEnabled)
                    return false;
                // The clipboard format name is the type name followed by the executing assembly's
                // version, so only data copied by a build with the same version matches.
                return Clipboard.ContainsData(typeof(BaseAccountSettings).Name + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            }
        }

        protected void PasteAccount(RulePasteLogic logic)
        {
            if (!IsCopyPasteEnabled)
                return;

            try
            {
                if (CanPasteAccount)
                {
                    var settings = StreamSerializer.DeserializeFromStream<BaseAccountSettings>(Clipboard.GetData(typeof(BaseAccountSettings).Name + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as System.IO.MemoryStream);
                    Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
                    throw new Exception("TODO paste embedded rules and workflows");
                }
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error pasting account", ex.Message);
            }
            finally
            {
                // Runs on success and failure alike, so the id map never outlives a single paste
                // attempt.
                Global.UpdatedStoredIds = null;
            }
        }

        protected internal void AddAccount()
        {
            var settings = new BaseAccountSettings();
            // Numbered from the count before adding: with two accounts the new one is named "<New
            // Account 3>".
            settings.Name = "<New Account " + (AccountList.Count + 1).ToString() + ">";

            var account = new AccountPropertiesViewModel(settings, this, Settings);
            // The Add event appends settings.BaseAccount to AccountList at this child's index, so
            // no direct list edit is needed here.
            Children.Add(account);
            MessageHandler.SendMessage(Resources.Message_Account_Added);
        }

        protected internal void CopyAccount()
        {
            if (!IsCopyPasteEnabled)
                return;

            if (SelectedAccountSettings != null)
                Clipboard.SetData(typeof(BaseAccountSettings).Name + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), StreamSerializer.SerializeToStream(SelectedAccountSettings.BaseAccount));
        }

        public override void LoadChildren()
        {
            MessageHandler.Log("AccountsViewModel - LoadChildren - Begin", 1);
            OnPropertyChanged("Name");

            // Clear raises a Reset, which the handler ignores; if Add events reached the handler
            // during this loop, it would remove and reinsert entries in AccountList while the
            // foreach enumerates that same list.
            Children.SuspendNotifications();
            Children.Clear();
            foreach (BaseAccountSettings a in AccountList)
            {
                var account = new AccountPropertiesViewModel(a, this, Settings);
                Children.Add(account);
            }
            Children.ResumeNotifications();
            MessageHandler.Log("AccountsViewModel - LoadChildren - End", -1);
        }

        protected internal void RemoveAccount()
        {
            // Disposal happens before removal; the Remove event then drops the BaseAccount from
            // AccountList and refreshes the count.
            SelectedAccountSettings?.Dispose();

            if (SelectedAccountSettings != null) Children.Remove(SelectedAccountSettings);
            // Clearing the selection leaves EDIT and REMOVE disabled the next time the context
            // menu is composed.
            SelectedAccountSettings = null;
            MessageHandler.SendMessage(Resources.Message_Account_Removed);
        }

        protected void OnAccountPropertiesClicked(int index)
        {
            // The child is cast with as, so a child that is not an AccountPropertiesViewModel is
            // sent as a null sender.
            AccountPropertiesClicked?.Invoke(Children[index] as AccountPropertiesViewModel, null);
        }

        #endregion Public Methods

        #region Context Menu Events

        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            // EDIT and REMOVE are enabled only while an account is selected.
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Resources.ContextMenu_Edit, RunContextCommand, SelectedAccountSettings != null, "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADD", Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_Remove, RunContextCommand, SelectedAccountSettings != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        public override void ComposeContextMenuTree()
        {
            ContextMenuItems.Clear();
            // The tree-level menu offers only ADD.
            ContextMenuItems.Add(new ContextMenuItem("ADD", Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
        }

        protected override void RunContext(string param)
        {
            // Upper-casing makes the match case-insensitive; unrecognised commands fall through
            // and do nothing.
            switch (param.ToUpper())
            {
                case "ADD": AddAccount(); break;
                case "REMOVE": RemoveAccount(); break;
                case "COPY": CopyAccount(); break;
                case "PASTECOPYOVERWRITE": PasteAccount(RulePasteLogic.Overwrite); break;
                case "PASTECOPYDUPLICATE": PasteAccount(RulePasteLogic.Duplicate); break;
                case "PASTECOPYKEEP": PasteAccount(RulePasteLogic.Paste); break;
                case "EDIT":
                    OnAccountPropertiesClicked(Children.IndexOf(SelectedAccountSettings));
                    break;
            }
        }

        #endregion Context Menu Events
    }
}
