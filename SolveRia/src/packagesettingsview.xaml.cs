/*
 * Code-behind for package settings that sends right-clicks on a text box, together with the
 * DataContext, to a shared handler, and copies the password into PackageViewModel.Password.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia;

/// <summary>
/// Interaction logic for PackageSettingsView.xaml
/// </summary>
public partial class PackageSettingsView
{
	public PackageSettingsView()
	{
		InitializeComponent();
	}

	private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
	{
		CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
	}

	private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
	{
		// Password changes are dropped while no DataContext is set.
		if (DataContext != null)
		{
			((PackageViewModel)DataContext).Password = ((PasswordBox)sender)?.Password;
		}
	}
}
