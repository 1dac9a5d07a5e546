namespace SolveRia;

/// <summary>
/// Interaction logic for BarcodeZoneSettingsView.xaml
/// </summary>
public partial class BarcodeZoneSettingsView
{
	/// <summary>
	/// Code-behind for the barcode zone settings; its content and bindings come from the XAML.
	/// </summary>
	public BarcodeZoneSettingsView()
	{
		InitializeComponent();
	}
}
