/*
 * Code-behind for import settings that turns double-clicks on the two file-format lists into add
 * or remove commands on the view model. It also copies the password box's value into the view
 * model's Password property.
 */
namespace SolveRia;

/// <summary>
/// Interaction logic for ImportSettingsView.xaml
/// </summary>
public partial class ImportSettingsView
{
	
	public ImportSettingsView()
	{
		InitializeComponent();
	}

	private void ListViewSupportedFileFormatsNotAdded_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		var vm = DataContext as BaseImportSettingsViewModel;
		// Execute gets null, so no clicked item is passed as a parameter.
		vm.AddSupportedFileCommand.Execute(null);
	}

	private void ListViewSupportedFileFormatsAdded_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		var vm = DataContext as BaseImportSettingsViewModel;
		vm.RemoveSupportedFileCommand.Execute(null);
	}

	private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
	{
		// The check skips password changes raised before a DataContext is assigned.
		if (DataContext != null)
		{
			((BaseImportSettingsViewModel)DataContext).Password = ((System.Windows.Controls.PasswordBox)sender)?.Password;
		}
	}
}
