/*
 * Code-behind for a control whose only logic hands right-button presses on text boxes to the
 * shared CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using CECommonUI;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ArchivingView.xaml
	/// </summary>
	public partial class ArchivingView : UserControl, IComponentConnector
	{
		#region Constructors

		public ArchivingView()
		{
			InitializeComponent();
		}

		#endregion

		#region "Event Handlers"

		private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The DataContext is read at event time, so the shared handler gets whatever view
			// model is bound at the moment of the click.
			CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
		}

		#endregion

	}
}
