namespace SolveRia;

/// <summary>
/// Interaction logic for OcrEngineViewAbbyy.xaml
/// </summary>
public partial class OcrEngineViewAbbyy
{
	/// <summary>
	/// Code-behind for the Abbyy OCR engine settings; its content and bindings come from the XAML.
	/// </summary>
	public OcrEngineViewAbbyy()
	{
		InitializeComponent();
	}
}
