/*
 * Code-behind that forwards mouse-wheel, editor-loaded, grid context-menu and right-click events
 * to the shared handlers in CommonEventHandler, passing the view's DataContext where the handler
 * takes it; it keeps no state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorAnchorsView.xaml
    /// </summary>
    public partial class LocatorAnchorsView : UserControl
    {

        public LocatorAnchorsView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, "SelectedItemValue");
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The grid passed on is the one the opening context menu is attached to, taken from
            // the menu's UIElement.
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView, sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
    }
}
