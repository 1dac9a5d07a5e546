/*
 * Code-behind for the completion settings view; a right mouse press on a text box goes to the
 * shared handler together with this view's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using CECommonUI;

namespace SolveRia
{
    public partial class CompletionSettingsView : UserControl
    {
        public CompletionSettingsView()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
    }
}
