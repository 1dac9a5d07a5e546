/*
 * Code-behind for a user control whose four event handlers only forward to
 * CECommonUI.CommonEventHandler, supplying the control's DataContext where the shared code needs
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
    public partial class LocatorFilterView : UserControl
    {
        public LocatorFilterView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            // The shared handler receives the DataContext current when the editor loads, plus the
            // property name "SelectedItemValue".
            CECommonUI.CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // A menu whose UIElement is not a RadGridView yields null for the grid argument.
            CECommonUI.CommonEventHandler.GridContextMenu_Opening(DataContext, (sender as Telerik.Windows.Controls.RadContextMenu).UIElement as Telerik.Windows.Controls.RadGridView, sender as Telerik.Windows.Controls.RadContextMenu, e);
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }
    }
}
