/*
 * Edits the settings of the create-dossier export type; DossierManagerViewModel builds it when
 * that type is selected. Each property reads and writes one field of the typed Settings and then
 * raises its own change notification.
 */
using CECommonUI;

namespace SolveRia
{
	using CEActDossierManager.Settings;

	public class ExportTypeSettingsCreateDossierViewModel : BaseExportTypeSettingsViewModel
	{
		#region Public Constructors

		public ExportTypeSettingsCreateDossierViewModel( IExportTypeSettings settings, TreeViewItemViewModel parent )
			: base( settings, parent ) { }

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// The as cast yields null if BaseSettings holds another type, and every property below
		/// then throws on access. Assigning here goes through BaseSettings, so the notification
		/// raised is for BaseSettings, not Settings.
		/// </summary>
		public ExportTypeSettingsCreateDossier Settings
		{
			get => BaseSettings as ExportTypeSettingsCreateDossier;
			set => BaseSettings = value;
		}

		public string ApplicantName
		{
			get => Settings.ApplicantName;
			set
			{
				Settings.ApplicantName = value;
				OnPropertyChanged( "ApplicantName" );
			}
		}

		public string DossierName
		{
			get => Settings.DossierName;
			set
			{
				Settings.DossierName = value;
				OnPropertyChanged( "DossierName" );
			}
		}

		/// <summary>
		/// The deadline is kept as a plain string, and nothing in this view model parses or checks
		/// its format.
		/// </summary>
		public string Deadline
		{
			get => Settings.Deadline;
			set
			{
				Settings.Deadline = value;
				OnPropertyChanged( "Deadline" );
			}
		}

		public string VirtualTenantId
		{
			get => Settings.VirtualTenantId;
			set
			{
				Settings.VirtualTenantId = value;
				OnPropertyChanged( "VirtualTenantId" );
			}
		}

		public string WorkflowIdMain
		{
			get => Settings.WorkflowIdMain;
			set
			{
				Settings.WorkflowIdMain = value;
				OnPropertyChanged( "WorkflowIdMain" );
			}
		}

		public string WorkflowIdExport
		{
			get => Settings.WorkflowIdExport;
			set
			{
				Settings.WorkflowIdExport = value;
				OnPropertyChanged( "WorkflowIdExport" );
			}
		}

		public string CreationUsername
		{
			get => Settings.CreationUsername;
			set
			{
				Settings.CreationUsername = value;
				OnPropertyChanged( "CreationUsername" );
			}
		}

		public string CreationUserIdpTenantId
		{
			get => Settings.CreationUserIdpTenantId;
			set
			{
				Settings.CreationUserIdpTenantId = value;
				OnPropertyChanged( "CreationUserIdpTenantId" );
			}
		}

		public bool IsAllowCreateDossier
		{
			get => Settings.IsAllowCreateDossier;
			set
			{
				Settings.IsAllowCreateDossier = value;
				OnPropertyChanged( "IsAllowCreateDossier" );
			}
		}

		#endregion Public Properties

		/// <summary>
		/// All four flags are false, which is the same call ElasticFeederViewModel makes.
		/// </summary>
		public override void ComposeContextMenu()
		{
			ComposeContextMenuFields( false, false, false, false );
		}
	}
}
