using System.Windows;
using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for BarcodeSettingsView.xaml
/// </summary>
public partial class BarcodeSettingsView
{
	public BarcodeSettingsView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// This handler does nothing, so checking the box only changes state through its bindings.
	/// </summary>
	private void CheckBox_Checked(object sender, RoutedEventArgs e)
	{
	}
}
