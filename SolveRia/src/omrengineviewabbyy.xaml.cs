namespace SolveRia;

/// <summary>
/// Interaction logic for OmrEngineViewAbbyy.xaml
/// </summary>
public partial class OmrEngineViewAbbyy
{
	/// <summary>
	/// Code-behind for the Abbyy OMR engine settings; its content and bindings come from the XAML.
	/// </summary>
	public OmrEngineViewAbbyy()
	{
		InitializeComponent();
	}
}
