using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for OCRSettingsView.xaml
/// </summary>
public partial class OcrSettingsView
{
	/// <summary>
	/// Code-behind for the OCR settings screen; its content and bindings come from the XAML.
	/// </summary>
	public OcrSettingsView()
	{
		InitializeComponent();
	}
}
