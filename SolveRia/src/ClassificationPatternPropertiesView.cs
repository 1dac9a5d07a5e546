/*
 * Code-behind for a control whose only logic passes preview mouse-wheel events to the shared
 * CommonEventHandler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using CECommonUI;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ClassificationPatternPropertiesView.xaml
	/// </summary>
	public partial class ClassificationPatternPropertiesView : UserControl, IComponentConnector
	{
		#region Constructors

		public ClassificationPatternPropertiesView()
		{
			InitializeComponent();
		}

		#endregion

		private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// The event arguments are passed on unchanged, so the shared handler can act on the
			// event directly.
			CommonEventHandler.HandlePreviewMouseWheel(sender, e);
		}
	}
}
