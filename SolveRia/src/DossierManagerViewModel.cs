/*
 * Binds an export settings profile to the UI and keeps a child view model in step with the chosen
 * export type. The constructor builds an authentication selector over the dossier manager
 * authentication profiles, then calls RefreshExportType, so for a handled export type the child
 * view model exists before the view first reads it. Setting ExportType updates the profile through
 * SetExportType first, then rebuilds the child view model from the profile's ExportTypeSettings,
 * and notifies last.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using System.Collections.Generic;
using System.Windows;

namespace SolveRia
{
	using CEActDossierManager.Settings;

	public class DossierManagerViewModel : SettingsProfileViewModel
	{
		#region Private Fields

		private ProfileStringSelectViewModel authenticationVM;
		private BaseExportTypeSettingsViewModel selectedExportTypeSettingsVM;

		#endregion Private Fields

		#region Public Constructors

		public DossierManagerViewModel( SettingsProfile selectedProfile, TreeViewItemViewModel parent )
			: base(
				selectedProfile,
				parent
			)
		{
			authenticationVM = new ProfileStringSelectViewModel(
				"Authentication Settings",
				ProfilesCollection.DossierManagerAuthenticationProfiles,
				Settings.AuthenticationSettings,
				typeof( DossierManagerAuthenticationViewModel ),
				Settings,
				this
			);
			RefreshExportType();
		}

		#endregion Public Constructors

		#region Public Properties

		public ProfileStringSelectViewModel AuthenticationVM => authenticationVM;

		public ExportSettings Settings
		{
			get => (ExportSettings) SelectedProfile;
			set
			{
				SelectedProfile = value;
				OnPropertyChanged( "Settings" );
			}
		}

		public ExportSettings.ExportTypes ExportType
		{
			get => Settings.ExportType;
			set
			{
				Settings.SetExportType( value );
				RefreshExportType();
				OnPropertyChanged( "ExportType" );
			}
		}

		public BaseExportTypeSettingsViewModel SelectedExportTypeSettingsVM
		{
			get => selectedExportTypeSettingsVM;
			set
			{
				selectedExportTypeSettingsVM = value;
				OnPropertyChanged( "SelectedExportTypeSettingsVM" );
			}
		}

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Each call creates a new child view model over the profile's current ExportTypeSettings.
		/// The as cast gives null if the stored settings are not of the matching class. An export
		/// type with no case here leaves the previous child view model in place.
		/// </summary>
		private void RefreshExportType()
		{
			switch ( ExportType )
			{
				case ExportSettings.ExportTypes.CreateDossier:
					SelectedExportTypeSettingsVM = new ExportTypeSettingsCreateDossierViewModel(
						Settings.ExportTypeSettings as ExportTypeSettingsCreateDossier, this
					);
					break;

				case ExportSettings.ExportTypes.CreateChildDocuments:
					SelectedExportTypeSettingsVM =
						new ExportTypeSettingsCreateChildDocumentsViewModel(
							Settings.ExportTypeSettings as ExportTypeSettingsCreateChildDocuments, this
						);
					break;
			}
		}

		#endregion Private Methods

		/// <summary>
		/// Pairs every ExportTypes value with its description through EnumHelper.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> ExportTypesList
		{
			get => EnumHelper.GetAllValuesAndDescriptions<ExportSettings.ExportTypes>();
		}
	}
}
