/*
 * Edits a StUF export settings profile: endpoint addresses, client certificate path and password
 * pass straight through to the typed profile. At construction it builds a field-mapping view model
 * from the profile's document content type. A failure there is reported through MessageHandler
 * rather than thrown, leaving the mapping view model null.
 */
using CEActStuf.Settings;
using CECommon.Settings;
using CECommonUI;
using System;

namespace SolveRia
{
	public class StufExportViewModel : SettingsProfileViewModel
	{
		#region Private Members

		private StufFieldMappingsViewModel stufFieldMappingsVM;

		#endregion

		#region Constructor

		public StufExportViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
			: base(selectedProfile, parent)
		{
			try
			{
				// Settings casts SelectedProfile; a wrong profile type or a failing content type
				// throws here and is caught below, so StufFieldMappingsVM stays null.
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

		public StufExportSettings Settings
		{
			// Direct cast, so a profile of another type throws InvalidCastException instead of
			// yielding null.
			get { return (StufExportSettings)SelectedProfile; }
			set
			{
				base.SelectedProfile = value;
				OnPropertyChanged("Settings");
			}
		}

		public string EndpointUrlEdcLk01
		{
			get
			{
				return this.Settings.EndPointUrlEdcLk01;
			}
			set
			{
				this.Settings.EndPointUrlEdcLk01 = value;
				OnPropertyChanged("EndpointUrlEdcLk01");
			}
		}

		public string EndpointUrlDi02
		{
			get
			{
				return this.Settings.EndPointUrlDi02;
			}
			set
			{
				this.Settings.EndPointUrlDi02 = value;
				OnPropertyChanged("EndpointUrlDi02");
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
		/// Write-only: the UI can set the password but cannot read it back through this view model.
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
