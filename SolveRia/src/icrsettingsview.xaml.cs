namespace SolveRia;

/// <summary>
/// Interaction logic for ICRSettingsView.xaml
/// </summary>
public partial class IcrSettingsView
{
	/// <summary>
	/// Code-behind for the ICR settings screen; its content and bindings come from the XAML.
	/// </summary>
	public IcrSettingsView()
	{
		InitializeComponent();
	}
}
