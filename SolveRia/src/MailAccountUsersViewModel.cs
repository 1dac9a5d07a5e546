/*
 * Keeps an editable, ordered list of mail account users in step with the account's
 * MailAccountUsers list and offers commands to add, remove and reorder them. The view edits Users,
 * and its CollectionChanged handler repeats each add, remove or move on the account list so both
 * keep the same order. The remove and move commands are enabled only while a user is selected. The
 * password and client secret setters write to that selected user.
 */
using CEImport.Settings;
using System.Collections.Specialized;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public sealed class MailAccountUsersViewModel : CECommonUI.ObservableObjectWithContext
    {
        #region Fields

        BaseAccountSettings account;
        private MailAccountUser selectedUser;
        private RadObservableCollection<MailAccountUser> users;
        private DelegateCommand addUserCommand;
        private DelegateCommand removeUserCommand;
        private DelegateCommand moveUpUserCommand;
        private DelegateCommand moveDownUserCommand;

        #endregion

        /// <summary>
        /// Reading Users here loads the account's users before the handler is attached, so the
        /// initial fill is not mirrored back onto the account.
        /// </summary>
        public MailAccountUsersViewModel(BaseAccountSettings account)
        {
            this.account = account;
            Users.CollectionChanged += Users_CollectionChanged;
        }

        /// <summary>
        /// Only the first changed item is handled. Example: Users [a,b,c] after Move(2,1) is
        /// [a,c,b]; c is found at index 1, removed from the account list to give [a,b], then
        /// inserted at 1, giving [a,c,b]. Reset does nothing, and any other action, such as
        /// Replace, throws.
        /// </summary>
        private void Users_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int newIndex;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    newIndex = Users.IndexOf((MailAccountUser)e.NewItems[0]);
                    // Removing before inserting means a user already in the account list is moved
                    // rather than added a second time.
                    account.MailAccountUsers.Remove((MailAccountUser)e.NewItems[0]);
                    account.MailAccountUsers.Insert(newIndex, (MailAccountUser)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    account.MailAccountUsers.Remove(e.OldItems[0] as MailAccountUser);
                    break;
                case NotifyCollectionChangedAction.Move:
                    newIndex = Users.IndexOf((MailAccountUser)e.NewItems[0]);
                    account.MailAccountUsers.Remove((MailAccountUser)e.NewItems[0]);
                    account.MailAccountUsers.Insert(newIndex, (MailAccountUser)e.NewItems[0]);
                    break;
                default:
                    throw new System.Exception("Unhandled mailusers observablecollection action: " + e.Action.ToString());
                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }

        public MailAccountUser SelectedUser
        {
            get { return selectedUser; }
            // The three selection-dependent commands are re-evaluated here so their buttons enable
            // or disable as the selection changes.
            set
            {
                selectedUser = value;
                OnPropertyChanged("SelectedUser");
                RemoveUserCommand.InvalidateCanExecute();
                MoveDownUserCommand.InvalidateCanExecute();
                MoveUpUserCommand.InvalidateCanExecute();
            }
        }

        public RadObservableCollection<MailAccountUser> Users
        {
            get
            {
                if (users == null)
                {
                    users = new RadObservableCollection<MailAccountUser>();
                    LoadUsers();
                }
                return users;
            }
        }
        /// <summary>
        /// Called only from the Users getter after the field is set, so reading Users inside it
        /// does not trigger a second load.
        /// </summary>
        private void LoadUsers()
        {
            Users.SuspendNotifications();
            foreach (var user in account.MailAccountUsers)
            {
                Users.Add(user);
            }
            Users.ResumeNotifications();
        }

        /// <summary>
        /// Write-only; with no selected user the value is dropped.
        /// </summary>
        public string Password { set { if (SelectedUser != null) SelectedUser.PassWord = value; } }
        public string ClientSecret { set { if (SelectedUser != null) SelectedUser.ClientSecret = value; } }
        /// <summary>
        /// These flags read the account directly, and this class raises no change notification for
        /// them.
        /// </summary>
        public bool IsBasicAuth { get { return account.ExchangeMailProtocol == CECommon.ExchangeMailProtocols.Ews && account.ExchangeAuthType == CECommon.ExchangeAuthTypes.Basic; } }
        /// <summary>
        /// Example: EWS with Basic or OAuth2, or Graph with Delegated, gives true; EWS with client
        /// credentials gives false.
        /// </summary>
        public bool IsUserVisible { get { return account.ExchangeMailProtocol == CECommon.ExchangeMailProtocols.Ews && (account.ExchangeAuthType == CECommon.ExchangeAuthTypes.OAuth2 || account.ExchangeAuthType == CECommon.ExchangeAuthTypes.Basic) || account.ExchangeMailProtocol == CECommon.ExchangeMailProtocols.MsGraph && account.MsGraphAuthType == CECommon.MsGraphAuthTypes.Delegated; } }
        public bool IsTenantVisible { get { return account.ExchangeMailProtocol == CECommon.ExchangeMailProtocols.Ews && (account.ExchangeAuthType == CECommon.ExchangeAuthTypes.OAuth2 || account.ExchangeAuthType == CECommon.ExchangeAuthTypes.ClientCredentials); } }
        /// <summary>
        /// Command to add user in the list.
        /// </summary>
        public DelegateCommand AddUserCommand
        {
            get
            {
                if (addUserCommand == null)
                {
                    addUserCommand = new DelegateCommand(p => this.AddUser(), p => true);
                }
                return addUserCommand;
            }
        }
        /// <summary>
        /// Command to remove user from list.
        /// </summary>
        public DelegateCommand RemoveUserCommand
        {
            get
            {
                if (removeUserCommand == null)
                {
                    removeUserCommand = new DelegateCommand(p => this.RemoveUser(p as MailAccountUser), p => SelectedUser != null);
                }
                return removeUserCommand;
            }
        }
        /// <summary>
        /// Command to move a user one place up in the list.
        /// </summary>
        public DelegateCommand MoveUpUserCommand
        {
            get
            {
                if (moveUpUserCommand == null)
                {
                    moveUpUserCommand = new DelegateCommand(p => this.MoveUpUser(p as MailAccountUser), p => SelectedUser != null);
                }
                return moveUpUserCommand;
            }
        }
        /// <summary>
        /// Command to move a user one place down in the list.
        /// </summary>
        public DelegateCommand MoveDownUserCommand
        {
            get
            {
                if (moveDownUserCommand == null)
                {
                    moveDownUserCommand = new DelegateCommand(p => this.MoveDownUser(p as MailAccountUser), p => SelectedUser != null);
                }
                return moveDownUserCommand;
            }
        }
        /// <summary>
        /// Example: with two users the new one is named "&lt;New MailAccountUser 3&gt;". Adding it
        /// triggers the handler, which inserts it at the same index in the account list.
        /// </summary>
        protected void AddUser()
        {
            Users.Add(new MailAccountUser(string.Format("<New MailAccountUser {0}>", users.Count + 1), "******"));
        }
        /// <summary>
        /// Falls back to the selected user when the command parameter is missing or is not a
        /// MailAccountUser.
        /// </summary>
        private void RemoveUser(MailAccountUser p)
        {
            if (p != null)
            {
                Users.Remove(p);
            }
            else
            {
                Users.Remove(selectedUser);
            }
        }
        /// <summary>
        /// Index 0 (already first) and -1 (not in the list) are both left alone.
        /// </summary>
        private void MoveUpUser(MailAccountUser p)
        {
            var selectedItem = p ?? SelectedUser;
            int index = Users.IndexOf(selectedItem);
            if (index > 0)
            {
                Users.Move(index, index - 1);
            }
        }
        /// <summary>
        /// The last item has index Count - 1 and stays where it is.
        /// </summary>
        private void MoveDownUser(MailAccountUser p)
        {
            var selectedItem = p ?? SelectedUser;
            int index = Users.IndexOf(selectedItem);
            // An item not in the list gives -1 and is skipped.
            if (index >= 0 && index < Users.Count - 1)
            {
                Users.Move(index, index + 1);
            }
        }
        /// <summary>
        /// Clearing SelectedUser also re-evaluates the commands. Unsubscribing stops further list
        /// changes from reaching the account.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                Users.CollectionChanged -= Users_CollectionChanged;
                SelectedUser = null;
            }
        }
    }
}
