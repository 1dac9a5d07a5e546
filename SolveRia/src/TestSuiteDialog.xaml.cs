/*
 * Code-behind for a test suite window, where Save and Save As run the TestSuiteDialogViewModel
 * commands with the window as parameter, and Cancel closes it with DialogResult false.
 */
using System.Windows;
using CECommon.Structures;
using Telerik.Windows.Controls;

namespace SolveRia
{
	public partial class TestSuiteDialog : RadWindow
	{
		public TestSuiteDialog()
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
			(this.DataContext as TestSuiteDialogViewModel).SaveAsCommand.Execute(this);
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			(this.DataContext as TestSuiteDialogViewModel).SaveCommand.Execute(this);
		}
	}
}
