namespace SolveRia;

/// <summary>
/// Interaction logic for BarcodeEngineViewAbbyy.xaml
/// </summary>
public partial class BarcodeEngineViewAbbyy
{

	/// <summary>
	/// Code-behind for the Abbyy barcode engine settings; its content and bindings come from the
	/// XAML.
	/// </summary>
	public BarcodeEngineViewAbbyy()
	{
		InitializeComponent();
	}

	
}
