/*
 * Code-behind for the extended-info export control, which loads its XAML and routes text-box
 * right-button presses, with the current DataContext, to the shared CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommonUI;

namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ExtInfoExportView.xaml
	/// </summary>
	public partial class ExtInfoExportView : UserControl
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ExtInfoExportView()
		{
			InitializeComponent();
		}

		private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
		}
	}
}
