/*
 * Edits a StUF import settings profile: the endpoint address, client certificate path and password
 * pass straight through to the typed profile. At construction it builds a field-mapping view model
 * from the profile's document content type. Errors there are shown through MessageHandler and
 * leave the mapping view model null instead of stopping construction.
 */
using CEActStuf.Settings;
using CECommon.Settings;
using CECommonUI;
using System;

namespace SolveRia
{
	public class StufImportViewModel : SettingsProfileViewModel
	{
		#region Private Members

		private StufFieldMappingsViewModel stufFieldMappingsVM;

		#endregion

		#region Constructor

		public StufImportViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
			: base(selectedProfile, parent)
		{
			try
			{
				// A profile that is not StufImportSettings throws in the Settings cast; the
				// exception is caught below.
				this.stufFieldMappingsVM = new StufFieldMappingsViewModel(Settings.DocumentContentType, this);
				OnPropertyChanged("StufFieldMappingsVM");
			}
			catch (Exception ex)
			{
				// Send error dialog
				MessageHandler.SendError(ex.Message);
			}
		}

		#endregion

		#region Properties

		public StufImportSettings Settings
		{
			// Direct cast, so a mismatched profile throws instead of giving null.
			get { return (StufImportSettings)SelectedProfile; }
			set
			{
				base.SelectedProfile = value;
				OnPropertyChanged("Settings");
			}
		}

		public string EndPointUrl
		{
			get
			{
				return this.Settings.EndPointUrl;
			}
			set
			{
				this.Settings.EndPointUrl = value;
				OnPropertyChanged("EndPointUrl");
			}
		}

		public string ClientCertificatePath
		{
			get
			{
				return this.Settings.ClientCertificatePath;
			}
			set
			{
				this.Settings.ClientCertificatePath = value;
				OnPropertyChanged("ClientCertificatePath");
			}
		}

		/// <summary>
		/// No getter, so a bound password box can write the value but nothing can read it back
		/// here.
		/// </summary>
		public string ClientCertificatePassword
		{
			set
			{
				this.Settings.ClientCertificatePassword = value;
			}
		}

		public StufFieldMappingsViewModel StufFieldMappingsVM
		{
			get
			{
				return this.stufFieldMappingsVM;
			}
			set
			{
				// No equality check; every assignment notifies.
				this.stufFieldMappingsVM = value;
				OnPropertyChanged("StufFieldMappingsVM");
			}
		}

		#endregion

		#region Contect menu

		/// <summary>
		/// Uses the shared context-menu builder with these fixed flags.
		/// </summary>
		public override void ComposeContextMenu()
		{
			this.ComposeContextMenuFields(false, true, false, false);
		}

		#endregion
	}
}
