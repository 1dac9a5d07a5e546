namespace SolveRia;

/// <summary>
/// Interaction logic for BarcodeEngineViewAspose.xaml
/// </summary>
public partial class BarcodeEngineViewAspose
{

	/// <summary>
	/// Code-behind for the Aspose barcode engine settings; its content and bindings come from the
	/// XAML.
	/// </summary>
	public BarcodeEngineViewAspose()
	{
		InitializeComponent();
	}

	
}
