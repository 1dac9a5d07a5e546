/*
 * Base view model for one export type's settings. It holds the IExportTypeSettings given at
 * construction and raises a BaseSettings change notification whenever the object is replaced, and
 * subclasses cast it to their concrete type.
 */
using CECommonUI;

namespace SolveRia
{
	using CEActDossierManager.Settings;

	public abstract class BaseExportTypeSettingsViewModel : TreeViewItemViewModel
	{
		#region Private Fields

		private IExportTypeSettings settings;

		#endregion Private Fields

		#region Public Constructors

		public BaseExportTypeSettingsViewModel( IExportTypeSettings settings, TreeViewItemViewModel parent )
			: base( parent, false )
		{
			this.settings = settings;
		}

		#endregion Public Constructors

		#region Public Properties

		public IExportTypeSettings BaseSettings
		{
			get => settings;
			set
			{
				settings = value;
				OnPropertyChanged( "BaseSettings" );
			}
		}

		#endregion Public Properties
	}
}
