namespace SolveRia;

/// <summary>
/// Interaction logic for PredefLzwContrastView.xaml
/// </summary>
public partial class PredefLzwContrastView
{
	/// <summary>
	/// Code-behind for the predefined contrast view; its content and bindings come from the XAML.
	/// </summary>
	public PredefLzwContrastView()
	{
		InitializeComponent();
	}
}
