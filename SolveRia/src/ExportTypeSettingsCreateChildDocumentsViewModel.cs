/*
 * Child view model for the create-child-documents export type. It adds only a typed Settings view
 * of BaseSettings, which is null when BaseSettings holds another type.
 */
using CECommonUI;

namespace SolveRia
{
	using CEActDossierManager.Settings;

	public class ExportTypeSettingsCreateChildDocumentsViewModel : BaseExportTypeSettingsViewModel
	{
		#region Public Constructors

		public ExportTypeSettingsCreateChildDocumentsViewModel(
			IExportTypeSettings settings, TreeViewItemViewModel parent
		) : base( settings, parent ) { }

		#endregion Public Constructors

		#region Public Properties

		public ExportTypeSettingsCreateChildDocuments Settings
		{
			get => BaseSettings as ExportTypeSettingsCreateChildDocuments;
			set => BaseSettings = value;
		}

		#endregion Public Properties
	}
}
