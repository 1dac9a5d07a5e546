namespace SolveRia;

/// <summary>
/// Interaction logic for OCRZoneSettingsView.xaml
/// </summary>
public partial class OcrZoneSettingsView
{
	/// <summary>
	/// Code-behind for the OCR zone settings; its content and bindings come from the XAML.
	/// </summary>
	public OcrZoneSettingsView()
	{
		InitializeComponent();
	}
}
