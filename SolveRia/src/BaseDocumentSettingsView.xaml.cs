/*
 * Code-behind for the base document settings control; its working logic forwards text-box
 * right-button presses, together with the DataContext, to the shared CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class BaseDocumentSettingsView : UserControl
    {
        public BaseDocumentSettingsView()
        {
            InitializeComponent();
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

        private void TreeView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void OnItemMouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
        }
	}
}
