using System.Windows.Controls;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for BatchSplittingSettingsView.xaml
	/// </summary>
	public partial class BatchSplittingSettingsView : UserControl
	{
		#region Constructors

		public BatchSplittingSettingsView()
		{
			// The view carries no code-behind logic; all settings come through its bindings.
			InitializeComponent();
		}

		#endregion


	}
}
