/*
 * Lets the user pick how a profile sends mail and test it. The two connection pages are built once
 * on the selected profile and cached until UpdateSubElements drops them. The selected page is not
 * stored but looked up from the profile's ConnectionType on each read. The test command is enabled
 * only while a recipient is typed, and it runs SendTestMail.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using CEActMailNotification.Settings;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// View model of an outgoing mail profile: the connection type chosen shows its page (SMTP or
    /// Exchange), and a test mail is sent with the profile through the connection test window.
    /// </summary>
    public class OutgoingMailSettingsViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// Null until ConnectionTypeViewModels is first read, and again after UpdateSubElements.
        /// </summary>
        private List<OutgoingMailConnectionTypeViewModel> connectionTypeViewModels;
        private string testMailTo;
        private DelegateCommand sendTestMailCommand;

        public OutgoingMailSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public OutgoingMailSettings Settings
        {
            get { return (OutgoingMailSettings)SelectedProfile; }
        }

        public List<OutgoingMailConnectionTypeViewModel> ConnectionTypeViewModels
        {
            get
            {
                if (connectionTypeViewModels == null)
                {
                    connectionTypeViewModels = new List<OutgoingMailConnectionTypeViewModel>
                    {
                        new SmtpViewModel(SelectedProfile, OutgoingMailTypes.Smtp),
                        new ExchangeOutViewModel(SelectedProfile, OutgoingMailTypes.Exchange)
                    };
                }
                return connectionTypeViewModels;
            }
        }

        public OutgoingMailConnectionTypeViewModel SelectedConnectionTypeViewModel
        {
            // Returns the page whose type matches the profile, or null when none does; for
            // example, a profile set to Exchange selects the second page.
            get { return ConnectionTypeViewModels.Find(p => p.ConnectionType == Settings.ConnectionType); }
            set
            {
                // A null from the view is ignored, so the profile keeps its connection type.
                if (value != null)
                {
                    Settings.ConnectionType = value.ConnectionType;
                    OnPropertyChanged("SelectedConnectionTypeViewModel");
                }
            }
        }

        public string TestMailTo
        {
            get { return testMailTo; }
            set
            {
                testMailTo = value;
                OnPropertyChanged("TestMailTo");
                // Makes the command check again whether the address is blank.
                SendTestMailCommand.InvalidateCanExecute();
            }
        }

        public DelegateCommand SendTestMailCommand
        {
            get
            {
                if (sendTestMailCommand == null)
                    sendTestMailCommand = new DelegateCommand(p => SendTestMail(), p => !string.IsNullOrWhiteSpace(TestMailTo));
                return sendTestMailCommand;
            }
        }

        protected override void UpdateSubElements()
        {
            // Drops the cached pages so the next read builds them on the current SelectedProfile.
            // Both properties are raised so the view reads the new pages and finds the match among
            // them.
            connectionTypeViewModels = null;
            OnPropertyChanged("ConnectionTypeViewModels");
            OnPropertyChanged("SelectedConnectionTypeViewModel");
        }

        /// <summary>
        /// Sends a mail with this profile to TestMailTo; the connection test window shows its
        /// progress.
        /// </summary>
        private void SendTestMail()
        {
            var viewModel = new AccountConnectionTestViewModel(this, Path.GetTempPath(), AccountTypes.Mail);
            var window = new AccountConnectionTestView(viewModel);
            window.Owner = Application.Current.Windows[0];
            // The send is started on the profile with the trimmed address before ShowDialog, which
            // blocks until the test window is closed.
            viewModel.SendTestMail(Settings, TestMailTo.Trim());
            window.ShowDialog();
        }
    }
}
