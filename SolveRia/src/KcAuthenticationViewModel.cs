/*
 * Edits a connector authentication profile, exposing the authentication type and whether the
 * username input is enabled.
 */
using CEConnectorKC.Settings;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    public class KcAuthenticationViewModel : BaseAuthenticationViewModel
    {
        public KcAuthenticationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent) { }

        public new AuthenticationSettings Settings
        {
            get { return (AuthenticationSettings)SelectedProfile; }
            set { SelectedProfile = value; OnPropertyChanged("Settings"); }
        }

        public AuthenticationTypes AuthenticationType
        {
            get { return Settings.AuthenticationType; }
            // Also raises IsUsernameEnabled, which is derived from this value.
            set { Settings.AuthenticationType = value; OnPropertyChanged("AuthenticationType"); OnPropertyChanged("IsUsernameEnabled"); }
        }

        /// <summary>
        /// True for every authentication type except Basic.
        /// </summary>
        public bool IsUsernameEnabled
        {
            //Note if we go to use SSO and OAuth etc we need to change this
            get { return Settings.AuthenticationType != AuthenticationTypes.Basic; }
        }
    }
}
