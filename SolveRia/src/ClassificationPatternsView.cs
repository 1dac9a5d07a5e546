/*
 * Code-behind for a tree of pattern nodes that validates drag moves, builds per-node context menus
 * and limits load-on-demand expansion. The drag handlers are registered with the Telerik
 * DragDropManager in the constructor. During a drag, the drag-over handler resets the drop to None
 * and enables Move only after the relevant node's CanDropPattern accepts the dragged pattern. Any
 * refusal text is written into the drag visual. Context menus come from the clicked node's view
 * model or, on empty space, from the ClassificationPatternsViewModel.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.DragDrop;

using CECommonUI;

using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ClassificationPatternsView.xaml
	/// </summary>
	public partial class ClassificationPatternsView : UserControl, IComponentConnector
	{
		#region Constructors

		public ClassificationPatternsView()
		{
			InitializeComponent();

			// The final true registers these handlers for events already marked handled, so the
			// tree's own drag handling cannot hide the events from this view.
			DragDropManager.AddDragInitializeHandler(this.xTreeView, OnDragInitialize, true);
			DragDropManager.AddDragOverHandler(this.xTreeView, OnDragOverTree, true);
			DragDropManager.AddDropHandler(this.xTreeView, OnProjectTreeDrop, true);
		}

		#endregion

		#region Drag and Drop

		private void OnDragInitialize(object sender, DragInitializeEventArgs e)
		{
		}

		private void OnProjectTreeDrop(object sender, DragEventArgs e)
		{
			TreeViewDragDropOptions data = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
			if (data == null) return;

			ClassificationPatternTreeViewModel draggedNode = data.DraggedItems.FirstOrDefault() as ClassificationPatternTreeViewModel;
			if (draggedNode == null) return;

			RadTreeViewItem dropTarget = data.DropTargetItem;
			if (dropTarget == null) return;

			if (dropTarget.DataContext == null) return;

		}

		private void OnDragOverTree(object sender, DragEventArgs e)
		{
			TreeViewDragDropOptions data = DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
			// With no payload nothing can be updated. With a payload but no target item, the drop
			// is refused and a TreeViewDragVisual shows the refusal.
			if ((data == null) || (data.DropTargetItem == null))
			{
				if (data != null)
				{
					data.DropAction = DropAction.None;
					if ((data.DragVisual is TreeViewDragVisual dragVisual) == true)
					{
						dragVisual.IsDropPossible = false;
						dragVisual.DropActionText = " Item cannot be dropped here";
					}
				}

				return;
			}

			ClassificationPatternTreeViewModel draggedNode = data.DraggedItems.First() as ClassificationPatternTreeViewModel;
			TreeViewDragVisual visual = data.DragVisual as TreeViewDragVisual;
			// The drop is refused before any check, so every early return below leaves the drag in
			// the not-possible state.
			data.DropAction = DropAction.None;
			if (visual != null) visual.IsDropPossible = false;

			if ((draggedNode == null) || (visual == null))
			{
				if (visual != null)
				{
					visual.DropActionText = " Item cannot be dropped here";
				}

				return;
			}

			string errorMsg = null;
			ClassificationPatternTreeViewModel targetNode = data.DropTargetItem.Item as ClassificationPatternTreeViewModel;
			// The parent is needed for Before and After drops, where the dragged pattern becomes a
			// sibling of the target and the parent judges whether it fits.
			ClassificationPatternTreeViewModel targetParent = targetNode?.Parent as ClassificationPatternTreeViewModel;

			if (targetNode == null)
			{
				visual.DropActionText = " Item cannot be dropped here";

				return;
			}

			switch (data.DropPosition)
			{
				case DropPosition.After:
				case DropPosition.Before:
					// Dropping a node before or after itself is reported as already in place
					// rather than as a refusal.
					if (targetNode == draggedNode)
					{
						visual.DropActionText = " Item is already in this location";

						return;
					}
					// A target whose Parent is not a ClassificationPatternTreeViewModel, including
					// one with no parent, accepts no sibling drops.
					if (targetParent == null)
					{
						visual.DropActionText = " Item cannot be dropped here";

						return;
					}

					// CanDropPattern returns null to accept or a message to refuse. The message
					// gets the same leading space as the fixed texts.
					errorMsg = targetParent.CanDropPattern(draggedNode.Pattern);
					if (errorMsg != null)
					{
						visual.DropActionText = " " + errorMsg;

						return;
					}
					break;

				// Inside drops ask the target itself, since the dragged pattern would become its
				// child.
				case DropPosition.Inside:
					errorMsg = targetNode.CanDropPattern(draggedNode.Pattern);
					if (errorMsg != null)
					{
						visual.DropActionText = " " + errorMsg;

						return;
					}
					break;
			}

			// Only a drag that passes every check reaches this point. The move is enabled and
			// UpdateDragVisual refreshes the visual to show it.
			data.DropAction = DropAction.Move;
			visual.IsDropPossible = true;
			data.UpdateDragVisual();
		}

		#endregion

		#region Context Menu Event Handlers

		private void radContextMenu_ContextMenuOpening(object sender, RadRoutedEventArgs e)
		{
			ClassificationPatternsViewModel viewModel = this.DataContext as ClassificationPatternsViewModel;
			RadContextMenu contextMenu = sender as RadContextMenu;

			RadTreeViewItem clickedItem = contextMenu.GetClickedElement<RadTreeViewItem>();
			if (clickedItem != null)						// Clicked on an element in the Tree.
			{
				// The tree selection and SelectedPattern are both set to the clicked node before
				// that node composes its own menu. The node's items then become the menu's source.
				xTreeView.SelectedItem = clickedItem.DataContext;
				viewModel.SelectedPattern = clickedItem.DataContext as ClassificationPatternTreeViewModel;
				viewModel.SelectedPattern.ComposeContextMenuTree();

				contextMenu.ItemsSource = viewModel.SelectedPattern.ContextMenuItems;
			}
			else
			{
				// Clicking empty space uses the view model's tree-level menu and leaves the
				// current selection untouched.
				viewModel.ComposeContextMenuTree();

				contextMenu.ItemsSource = viewModel.ContextMenuItems;
			}
		}

		#endregion

		#region TreeView Event Handlers

		private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
		{
			// Load on demand starts off for each prepared item. It is turned on only when Level is
			// at least 2 and the bound TreeViewItemViewModel has children, so an item at Level 1
			// with children stays without it.
			e.PreparedItem.IsLoadOnDemandEnabled = false;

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
			RadTreeView treeView = sender as RadTreeView;
			// Clearing the selection whenever the tree gets a new DataContext keeps a node from
			// the previous data from staying selected.
			treeView.SelectedItem = null;
		}

		#endregion
	}
}
