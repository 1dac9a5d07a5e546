/*
 * Code-behind for a save-as window, where the Save As button and Return in the text box both run
 * SaveAsProfileCommand with the window as parameter.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
	public partial class SettingsSaveAsDialog : RadWindow
	{
		public SettingsSaveAsDialog()
		{
			this.InitializeComponent();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		private void btnSaveAs_Click(object sender, RoutedEventArgs e)
		{
			(this.DataContext as SettingsSaveAsDialogViewModel).SaveAsProfileCommand.Execute(this);
		}

		private void TextBox_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyUp fires once per release, so holding Return does not repeat the command.
			if (e.Key == Key.Return)
			{
				(this.DataContext as SettingsSaveAsDialogViewModel).SaveAsProfileCommand.Execute(this);
			}
		}
	}
}
