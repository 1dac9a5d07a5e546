/*
 * Code-behind that copies the PasswordBox text into the export view model's client certificate
 * password, since PasswordBox has no bindable password.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolveRia
{
	public partial class StufExportSettingsView : UserControl
	{
		public StufExportSettingsView()
		{
			this.InitializeComponent();
		}

		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			if (base.DataContext != null)
			{
				((StufExportViewModel)base.DataContext).ClientCertificatePassword = ((PasswordBox)sender).Password;
			}
		}
	}
}
