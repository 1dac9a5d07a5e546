namespace SolveRia;

/// <summary>
/// Interaction logic for OMRSettingsView.xaml
/// </summary>
public partial class OmrSettingsView
{
	/// <summary>
	/// Code-behind for the OMR settings screen; its content and bindings come from the XAML.
	/// </summary>
	public OmrSettingsView()
	{
		InitializeComponent();
	}
}
