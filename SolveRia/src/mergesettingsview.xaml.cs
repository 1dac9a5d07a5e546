namespace SolveRia;

/// <summary>
/// Interaction logic for MergeSettingsView.xaml
/// </summary>
public partial class MergeSettingsView
{
	/// <summary>
	/// Code-behind for the merge settings screen; its content and bindings come from the XAML.
	/// </summary>
	public MergeSettingsView()
	{
		InitializeComponent();
	}
}
