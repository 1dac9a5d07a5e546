/*
 * Code-behind that passes grid context-menu opening to a shared handler along with the view model
 * and grid. It also copies the password box's text into the view model's Value, because WPF's
 * PasswordBox offers no bindable password property. Without a view model the typed text is
 * dropped.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CECommonUI;

namespace SolveRia
{
	public partial class ScriptActivityView : UserControl
	{
		public ScriptActivityView()
		{
			this.InitializeComponent();
		}

		private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
		{
			CommonEventHandler.GridContextMenu_Opening(base.DataContext, this.radGridView, sender as RadContextMenu, e);
		}

		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			if (base.DataContext != null)
			{
				((ScriptActivityViewModel)base.DataContext).Value = ((PasswordBox)sender).Password;
			}
		}
	}
}
