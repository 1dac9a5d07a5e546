using System.Windows.Controls;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for BatchMergingSettingsView.xaml
	/// </summary>
	public partial class BatchMergingSettingsView : UserControl
	{
		#region Constructors

		public BatchMergingSettingsView()
		{
			// The view carries no code-behind logic; all settings come through its bindings.
			InitializeComponent();
		}

		#endregion
	}
}
