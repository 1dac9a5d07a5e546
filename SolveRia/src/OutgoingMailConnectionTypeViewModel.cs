/*
 * Holds the settings profile and connection type shared by the outgoing mail view models. It
 * exposes the common server fields by writing them straight into the profile, viewed as
 * OutgoingMailSettings. Derived view models add their own fields on the same Settings object.
 */
using CEActMailNotification.Settings;
using CECommon.Settings;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public abstract class OutgoingMailConnectionTypeViewModel : ViewModelBase, IPageViewModel
    {
        SettingsProfile selectedProfile;
        OutgoingMailTypes connectionType;
        public OutgoingMailConnectionTypeViewModel(SettingsProfile profile, OutgoingMailTypes connectionType)
        {
            selectedProfile = profile;
            this.connectionType = connectionType;
        }

        public string Name
        {
            get { return ConnectionType.ToString(); }
        }

        public OutgoingMailTypes ConnectionType
        {
            get { return connectionType; }
        }

        /// <summary>
        /// The profile is cast on every read, so a profile that is not an OutgoingMailSettings
        /// throws InvalidCastException here and in every property built on it.
        /// </summary>
        public OutgoingMailSettings Settings { get { return (OutgoingMailSettings)selectedProfile; } set { selectedProfile = value; OnPropertyChanged(nameof(Settings)); } }

        public string HostName
        {
            get { return Settings.HostName; }
            set
            {
                // Trimmed on write; null stays null.
                Settings.HostName = value?.Trim();
                OnPropertyChanged(nameof(HostName));
            }
        }

        public string From
        {
            get { return Settings.From; }
            set
            {
                Settings.From = value?.Trim();
                OnPropertyChanged(nameof(From));
            }
        }

        public string UserName
        {
            get { return Settings.UserName; }
            set
            {
                Settings.UserName = value?.Trim();
                OnPropertyChanged(nameof(UserName));
            }
        }

        /// <summary>
        /// Write-only and untrimmed, so spaces in a password are kept, and no change notification
        /// is raised.
        /// </summary>
        public string Password { set { Settings.PassWord = value; } }

        public int Port
        {
            get { return Settings.Port; }
            set
            {
                Settings.Port = value;
                OnPropertyChanged(nameof(Port));
            }
        }
    }
}
