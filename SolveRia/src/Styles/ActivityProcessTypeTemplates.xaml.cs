/*
 * Code-behind for a resource dictionary of tree view templates, wiring Telerik drag-and-drop and
 * tree events to handlers. When a tree loads, it attaches the drag-initialize, drag-over and drop
 * handlers. Drag-initialize refuses to start a drag of a pattern that cannot be removed. Drag-over
 * decides per drop position whether the dragged pattern may move, asking the target or the
 * target's parent model through CanDropPattern. Context menu, load-on-demand and mouse wheel
 * events are forwarded to CommonEventHandler.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace SolveRia.Styles
{
    /// <summary>
    /// Interaction logic for ActivityProcessTypeTemplates.xaml
    /// </summary>
    public partial class ActivityProcessTypeTemplates : ResourceDictionary
    {
        public ActivityProcessTypeTemplates()
        {
            InitializeComponent();
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            var dragDropOptions =
                    DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as
                    TreeViewDragDropOptions;

            if (dragDropOptions == null)
            {
                return;
            }
            else
            {
                // Cancelling here stops the drag before it begins, so a pattern whose model
                // reports CanRemovePattern false cannot be picked up at all.
                if ((dragDropOptions.DragSourceItem.Item as BasePatternTreeViewModel).CanRemovePattern == false)
                {
                    e.Cancel = true;
                }
            }
        }
        private void OnProjectTreeDrop(object sender, DragEventArgs e)
        {
            var dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
            if (dragDropOptions == null)
            {
                return;
            }
            // Only payloads whose first dragged item is a pattern model continue; any other
            // payload returns here.
            if (dragDropOptions.DraggedItems.FirstOrDefault() is not BasePatternTreeViewModel)
            {
                return;
            }

            var attachProcess = dragDropOptions.DropTargetItem;
            if (attachProcess == null)
            {
                return;
            }
            if (attachProcess.DataContext == null)
            {
                return;
            }
        }

        private void OnDragOverTree(object sender, DragEventArgs e)
        {
            var dragDropOptions = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as
                    TreeViewDragDropOptions;

            // With no payload there is nothing to update; with a payload but no target item, the
            // drag is marked as not droppable and the visual shows the rejection text.
            if (dragDropOptions == null || dragDropOptions.DropTargetItem == null)
            {
                if (dragDropOptions != null)
                {
                    dragDropOptions.DropAction = DropAction.None;
                    if (dragDropOptions.DragVisual is TreeViewDragVisual dragVisual)
                    {
                        dragVisual.IsDropPossible = false;
                        dragVisual.DropActionText = " Item cannot be dropped here";
                    }
                }
                return;
            }


            var draggedNode = dragDropOptions.DraggedItems.First() as BasePatternTreeViewModel;
            var dragVisual2 = dragDropOptions.DragVisual as TreeViewDragVisual;
            // Start from the rejected state so that every early return below leaves the drag
            // reporting no drop; only the end of the method switches to Move.
            dragDropOptions.DropAction = DropAction.None;
            if (dragVisual2 != null)
            {
                dragVisual2.IsDropPossible = false;
            }

            if (draggedNode == null || dragVisual2 == null)
            {
                if (dragVisual2 != null)
                {
                    dragVisual2.DropActionText = " Item cannot be dropped here";
                }
                return;
            }

            string restrictionReason = null;

            var targetNode = dragDropOptions.DropTargetItem.Item as BasePatternTreeViewModel;
            // The parent is needed because Before and After drops place the item as a sibling; a
            // target without a pattern-model parent is rejected for every position.
            var targetParentNode = targetNode?.Parent as BasePatternTreeViewModel;

            if (targetNode == null || targetParentNode == null)
            {
                dragVisual2.DropActionText = " Item cannot be dropped here";
                return;
            }

            // Before and After make the dragged item a sibling of the target, so the parent's
            // rules decide; dropping an item beside itself is rejected as a no-op.
            if (dragDropOptions.DropPosition == DropPosition.Before || dragDropOptions.DropPosition == DropPosition.After)
            {
                if (targetNode == draggedNode)
                {
                    dragVisual2.DropActionText = " Item is already in this location";
                    return;
                }

                // CanDropPattern returns null when the drop is allowed, otherwise a reason that is
                // shown in the drag visual after a leading space.
                restrictionReason = targetParentNode.CanDropPattern(draggedNode.Pattern);
                if (restrictionReason != null)
                {
                    dragVisual2.DropActionText = " " + restrictionReason;
                    return;
                }
            }
            else if (dragDropOptions.DropPosition == DropPosition.Inside)
            {
                // Inside makes the dragged item a child of the target, so the target's own rules
                // decide.
                restrictionReason = targetNode.CanDropPattern(draggedNode.Pattern);
                if (restrictionReason != null)
                {
                    dragVisual2.DropActionText = " " + restrictionReason;
                    return;
                }
            }

            // Reached when the position's check passed, or when the position is none of Before,
            // After or Inside, in which case no check runs; UpdateDragVisual refreshes the visual
            // with the new state.
            dragDropOptions.DropAction = DropAction.Move;
            dragVisual2.IsDropPossible = true;
            dragDropOptions.UpdateDragVisual();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            CommonEventHandler.TreeContextMenu_Opened((sender as RadContextMenu).DataContext, (sender as RadContextMenu).UIElement as RadTreeView, sender as RadContextMenu);
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            // Load on demand is switched off first, then enabled only for items at level 2 or
            // deeper whose view model has children; for example, a level 1 item with children
            // stays off, while a level 3 item with two children turns on.
            e.PreparedItem.IsLoadOnDemandEnabled = false;
            if (e.PreparedItem.Level >= 2)
            {
                if ((e.PreparedItem.DataContext as TreeViewItemViewModel).Children.Count > 0)
                {
                    e.PreparedItem.IsLoadOnDemandEnabled = true;
                }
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

        private void xTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true registers the handlers even for events already marked handled, so the
            // tree's own drag handling cannot hide them.
            DragDropManager.AddDragInitializeHandler(sender as RadTreeView, OnDragInitialize, true);
            DragDropManager.AddDragOverHandler(sender as RadTreeView, OnDragOverTree, true);
            DragDropManager.AddDropHandler(sender as RadTreeView, OnProjectTreeDrop, true);
        }
    }
}
