/*
 * Code-behind for a tree of document-type nodes that builds context menus from the clicked node
 * or, on empty space, from the ClassificationViewModel. Load on demand is restricted to deeper
 * nodes that have children, and load-on-demand requests are handed to CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

using CECommonUI;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ClassificationSettingsView.xaml
	/// </summary>
	public partial class ClassificationSettingsView : UserControl, IComponentConnector
	{
		#region Constructors

		public ClassificationSettingsView()
		{
			InitializeComponent();
		}

		#endregion

		private void radContextMenu_ContextMenuOpening(object sender, RadRoutedEventArgs e)
		{
			ClassificationViewModel viewModel = this.DataContext as ClassificationViewModel;
			RadContextMenu contextMenu = sender as RadContextMenu;

			RadTreeViewItem clickedItem = contextMenu.GetClickedElement<RadTreeViewItem>();
			if (clickedItem != null)							// Clicked on an element in the Tree.
			{
				// The clicked node is selected both in the tree and in SelectedDocumentTypeVm
				// before it composes its menu. As a result, the items shown belong to the node
				// under the pointer.
				xTreeView.SelectedItem = clickedItem.DataContext;
				viewModel.SelectedDocumentTypeVm = clickedItem.DataContext as ClassificationDocumentTypeTreeViewModel;
				viewModel.SelectedDocumentTypeVm.ComposeContextMenuTree();

				contextMenu.ItemsSource = viewModel.SelectedDocumentTypeVm.ContextMenuItems;
			}
			else
			{
				// With no node under the pointer, the selection is kept and the tree-level menu of
				// the view model is shown.
				viewModel.ComposeContextMenuTree();

				contextMenu.ItemsSource = viewModel.ContextMenuItems;
			}
		}

		private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
		{
			// Only items with Level of at least 2 and a non-empty Children collection load on
			// demand. All others have it switched off.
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
	}
}
