/*
 * Exposes an ElasticFeeder export profile to the UI. Host, user, index, certificate fingerprint
 * and password pass straight through to the ExportSettings cast from SelectedProfile, and each
 * setter except the password setter raises its own change notification.
 */
using CECommon.Settings;
using CECommonUI;
using System.Security;

namespace SolveRia
{
	using CEActElasticFeeder.Settings;

	public class ElasticFeederViewModel : SettingsProfileViewModel
	{
		#region Public Constructors

		public ElasticFeederViewModel( SettingsProfile selectedProfile, TreeViewItemViewModel parent )
			: base(
				selectedProfile,
				parent
			) { }

		#endregion Public Constructors

		#region Public Properties

		public ExportSettings Settings
		{
			get => (ExportSettings) SelectedProfile;
			set
			{
				SelectedProfile = value;
				OnPropertyChanged( "Settings" );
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

		public string UserName
		{
			get => Settings.UserName;
			set
			{
				Settings.UserName = value;
				OnPropertyChanged( "UserName" );
			}
		}

		public string IndexName
		{
			get => Settings.IndexName;
			set
			{
				Settings.IndexName = value;
				OnPropertyChanged( "IndexName" );
			}
		}

		public string CertificateFingerprint
		{
			get => Settings.CertificateFingerprint;
			set
			{
				Settings.CertificateFingerprint = value;
				OnPropertyChanged( "CertificateFingerprint" );
			}
		}

		/// <summary>
		/// There is no getter, so a binding can write the password into the settings but can never
		/// read it back.
		/// </summary>
		public string Password
		{
			set => Settings.Password = value;
		}

		#endregion Public Properties

		/// <summary>
		/// Passes false for all four context menu options; ComposeContextMenuFields decides what
		/// each flag controls.
		/// </summary>
		public override void ComposeContextMenu()
		{
			ComposeContextMenuFields( false, false, false, false );
		}
	}
}
