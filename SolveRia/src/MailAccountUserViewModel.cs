/*
 * Wraps one MailAccountUser for editing. It trims the user name, mailbox and description as they
 * are set and keeps the password empty under Windows authentication.
 */
using CEImport.Settings;
using TreeViewItemViewModels = CECommonUI.TreeViewItemViewModel;

namespace SolveRia
{
    public class MailAccountUserViewModel : TreeViewItemViewModels
    {
        public MailAccountUserViewModel(MailAccountUser user)
        {
            User = user;
        }
        public MailAccountUser User { get; set; }

        public string UserName
        {
            get { return User.UserName; }
            set { User.UserName = value?.Trim(); }
        }

        public string Mailbox
        {
            get { return User.Mailbox; }
            set { User.Mailbox = value?.Trim(); }
        }

        public string Description
        {
            get { return User.Description; }
            set { User.Description = value?.Trim(); }
        }

        /// <summary>
        /// The mask "********" and null are ignored, so the stored password survives. Under Windows
        /// authentication any value stores an empty string.
        /// </summary>
        public string PassWord
        {
            get { return User.PassWord; }
            set
            {
                if (IsWindowsAuthentication)
                {
                    User.PassWord = "";
                }
                else if (value?.Equals("********") == false)
                {
                    User.PassWord = value;
                }
                OnPropertyChanged(nameof(PassWord));
            }
        }
        public bool Enabled { get; set; }

        public bool IsWindowsAuthentication
        {
            get { return User.IsWindowsAuthentication; }
            set
            {
                // Runs before the flag changes. Switching from off to on sends "" through the
                // PassWord setter's second branch, which clears the password.
                if (value)
                {
                    PassWord = "";
                }
                User.IsWindowsAuthentication = value;
            }
        }
    }
}
