/*
 * Exposes an authentication settings profile to the UI. AuthenticationType and HostName are read
 * and written straight through to the profile held in SelectedProfile, cast to
 * AuthenticationSettings.
 */
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
	using CEActDossierManager.Settings;

	public class DossierManagerAuthenticationViewModel : BaseAuthenticationViewModel
	{
		#region Public Constructors

		public DossierManagerAuthenticationViewModel( SettingsProfile selectedProfile, TreeViewItemViewModel parent )
			: base( selectedProfile, parent ) { }

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// The direct cast throws if SelectedProfile holds another type, so every property below
		/// depends on the constructor being given an AuthenticationSettings profile.
		/// </summary>
		public AuthenticationSettings Settings
		{
			get => (AuthenticationSettings) SelectedProfile;
			set
			{
				SelectedProfile = value;
				OnPropertyChanged( "Settings" );
			}
		}

		public AuthenticationTypes AuthenticationType
		{
			get => Settings.AuthenticationType;
			set
			{
				Settings.AuthenticationType = value;
				OnPropertyChanged( "AuthenticationType" );
			}
		}

		public string HostName
		{
			get => Settings.HostName;
			set
			{
				Settings.HostName = value;
				OnPropertyChanged( "HostName" );
			}
		}

		#endregion Public Properties
	}
}
