/*
 * Code-behind for the condition settings view, which links a tree and its context menus to the
 * view model. Tree items from Level 2 down that have children load their children on demand, and
 * that loading goes through the shared handler. The context menu's items are rebuilt from the view
 * model each time the menu opens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommon;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public partial class ConditionSettingsView : UserControl
    {
        public ConditionSettingsView()
        {
            InitializeComponent();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Passes the menu, the tree the menu is attached to and the DataContext to the shared
            // handler.
            CommonEventHandler.TreeContextMenu_Opened(this.DataContext, (sender as RadContextMenu).UIElement as RadTreeView, sender as RadContextMenu);
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            // Clear the flag first so each prepared item is enabled only by the check below.
            e.PreparedItem.IsLoadOnDemandEnabled = false;
            // For example, an item at Level 2 with three children gets load on demand, but an item
            // at Level 1 never does, even if it has children.
            if (e.PreparedItem.Level >= 2 && (e.PreparedItem.DataContext as CECommonUI.TreeViewItemViewModel).Children.Count > 0)
            {
                e.PreparedItem.IsLoadOnDemandEnabled = true;
            }
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            CommonEventHandler.TreeView_LoadOnDemand(sender, e);
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void radContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            // The view model composes the menu items again at every opening, so the menu shows the
            // state at that moment rather than when the view loaded.
            var viewModel = DataContext as FlowConditionSettingsViewModel;
            viewModel.ComposeContextMenu();
            ((e.Source as RadContextMenu) as ItemsControl).ItemsSource = viewModel.ContextMenuItems;
        }
    }
}
