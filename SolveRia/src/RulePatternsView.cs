using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;
using CECommonUI;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for RulePatternsView.xaml
    /// </summary>
    public partial class RulePatternsView : UserControl
    {
        public RulePatternsView()
        {
            this.InitializeComponent();

            // Add event handler for adding items with DragAndDrop
            DragDropManager.AddDragInitializeHandler(this.xTreeView, this.OnDragInitialize, true);
            // Registered with handledEventsToo = true so the checks still run after the tree's own
            // drag handlers have marked the event handled.
            DragDropManager.AddDragOverHandler(this.xTreeView, this.OnDragOverTree, true);
            DragDropManager.AddDropHandler(this.xTreeView, this.OnProjectTreeDrop, true);

        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // The payload is only TreeViewDragDropOptions when the drag started inside a
            // RadTreeView; anything else yields null.
            var treeViewDragDropData = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;

            // You can only drag Patterns
            if (treeViewDragDropData == null)
                return;

            // Items that are not BasePatternTreeViewModel give null here, so reading
            // CanRemovePattern assumes every draggable item is a pattern.
            var activityItem = treeViewDragDropData.DragSourceItem.Item as BasePatternTreeViewModel;

            // Cancel out if the title item cannot be removed
            if (activityItem.CanRemovePattern == false)
                e.Cancel = true;
        }

        /// <summary>
        /// Only null checks run here; the drop itself is left to the tree once OnDragOverTree has
        /// set DropAction.Copy.
        /// </summary>
        private void OnProjectTreeDrop(object sender, DragEventArgs e)
        {
            var treeViewDragDropData = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
            if (treeViewDragDropData == null)
                return;

            var viewModel = treeViewDragDropData.DraggedItems.FirstOrDefault() as BasePatternTreeViewModel;
            if (viewModel == null)
                return;

            var dropTargetItem = treeViewDragDropData.DropTargetItem;

            // If drop target is null the stop
            if (dropTargetItem == null)
                return;

            // If drop target's DataContext is null then stop
            if (dropTargetItem.DataContext == null)
                return;
        }

        private void OnDragOverTree(object sender, DragEventArgs eventArgs)
        {
            // Runs on every pointer move, so each pass resets the verdict to "no drop" and sets it
            // back to Copy only when every check passes.
            var treeViewDragDropData = DragDropPayloadManager.GetDataFromObject(eventArgs.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;

            // If treeViewDragDropData is null, cancel the drop and return
            if (treeViewDragDropData == null || treeViewDragDropData.DropTargetItem == null)
            {
                if (treeViewDragDropData != null)
                {
                    // Notify the control that shows the drag effect that the item cannot be dropped here
                    treeViewDragDropData.DropAction = DropAction.None;
                    var dragVisual  = treeViewDragDropData.DragVisual as TreeViewDragVisual;
                    if (dragVisual != null)
                    {
                        dragVisual.IsDropPossible = false;
                        dragVisual.DropActionText = " Item cannot be dropped here";
                    }
                }
                return;    
            }


            // First() throws on an empty DraggedItems; the null and empty-target case has already
            // returned above.
            var viewModel = treeViewDragDropData.DraggedItems.First() as BasePatternTreeViewModel;

            var visual = treeViewDragDropData.DragVisual as TreeViewDragVisual;

            // Cancel the drop unless otherwise proven
            treeViewDragDropData.DropAction = DropAction.None;
            // Set before the null checks so a rejected pass never keeps a stale "possible" state
            // from an earlier position.
            if (visual != null) visual.IsDropPossible = false;
            
            // Now determine if we can drop
            if (viewModel == null || visual == null)
            {
                if( visual != null) 
                    visual.DropActionText = " Item cannot be dropped here";
                return;
            }

            string message = null;
            var parentViewModel = treeViewDragDropData.DropTargetItem.Item as BasePatternTreeViewModel;
            // Before and After drops are checked against the target's parent, so a target with no
            // pattern parent (a root item) is refused for every position.
            var targetParentViewModel = parentViewModel?.Parent as BasePatternTreeViewModel;
            if (parentViewModel == null || targetParentViewModel == null)
            {
                visual.DropActionText = " Item cannot be dropped here";
                return;
            }
            
            switch (treeViewDragDropData.DropPosition)
            {
                case DropPosition.Before:
                case DropPosition.After:
                    // Dropping an item next to itself would leave the tree unchanged.
                    if (parentViewModel == viewModel)
                    {
                        visual.DropActionText = " Item is already in this location";
                        return;
                    }
                    // The "Before" case can happen when you drag an item, then over the empty droptarget below all the item - 
                    // a drop before means above the item, so we can ignore it and assume its the drop boundaries above the bottom item
                    message = targetParentViewModel.CanDropPattern(viewModel.Pattern);
                    // A null message from CanDropPattern means allowed; any text is the reason and
                    // is shown in the drag visual.
                    if (message != null)
                    {
                        visual.DropActionText = $" {message}";
                        return;
                    }
                    break;
                case DropPosition.Inside:
                    // An Inside drop is checked against the target item itself, not its parent.
                    message = parentViewModel.CanDropPattern(viewModel.Pattern);
                    if (message != null)
                    {
                        visual.DropActionText = $" {message}";
                        return;
                    }
                    break;
            }
        

            // Notify the control that shows the drag effect that the item can be dropped here
            treeViewDragDropData.DropAction = DropAction.Copy;
            visual.IsDropPossible = true;
            // Needed so the drag visual repaints with the new IsDropPossible and text.
            treeViewDragDropData.UpdateDragVisual();
        }


        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TreeContextMenu_Opened(this.DataContext, this.xTreeView, this.radContextMenu);
        }


        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            // Default as not loadable - becomes loadable if children are added later due to the new design and this appears to load items that are already loaded
            e.PreparedItem.IsLoadOnDemandEnabled = false;

            // Set the folders to be loadable
            if ((e.PreparedItem.Level >= 2) && ((e.PreparedItem.DataContext as TreeViewItemViewModel).Children.Count > 0))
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
        }

        private void xTreeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as RadTreeView).SelectedItem = null;
        }

    }
}
