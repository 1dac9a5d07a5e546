namespace SolveRia;

/// <summary>
/// Interaction logic for RecognitionSettingsView.xaml
/// </summary>
public partial class RecognitionSettingsView
{
	/// <summary>
	/// Code-behind for the recognition settings container; its content and bindings come from the
	/// XAML.
	/// </summary>
	public RecognitionSettingsView()
	{
		InitializeComponent();
	}
}
