/*
 * Code-behind for a settings window whose buttons forward to commands on the
 * SettingsDialogViewModel in DataContext, passing the window itself as the parameter. Any close,
 * including Cancel, runs CheckSettingsChanged and then Dispose on that view model.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
	public partial class SettingsDialog : RadWindow
	{
		public SettingsDialog()
		{
			this.InitializeComponent();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// IsSaveChecked is set before Close so that it already holds when PreviewClosed calls
			// CheckSettingsChanged.
			this.DialogResult = false;
			(this.DataContext as SettingsDialogViewModel).IsSaveChecked = true;
			this.Close();
		}

		private void btnSaveAs_Click(object sender, RoutedEventArgs e)
		{
			(this.DataContext as SettingsDialogViewModel).SaveAsCommand.Execute(this);
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			(this.DataContext as SettingsDialogViewModel).SaveCommand.Execute(this);
		}

		private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
		{
			(this.DataContext as SettingsDialogViewModel).CheckSettingsChanged();
			(this.DataContext as SettingsDialogViewModel).Dispose();
		}

		private void RadWindow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// On the first left press, the size from layout becomes a fixed Width and Height and
			// the max limits are lifted. Because MaxWidth is then infinite, later presses skip
			// this block.
			if (this.MaxWidth != double.PositiveInfinity)
			{
				this.Width = this.ActualWidth;
				this.Height = this.ActualHeight;
				this.MaxHeight = double.PositiveInfinity;
				this.MaxWidth = double.PositiveInfinity;
			}
		}
	}
}
