/*
 * Code-behind for the sort settings grid. Mouse-wheel, right-click and editor-load events go to
 * shared handlers together with the view model. When the grid's context menu opens, the clicked
 * row becomes both the grid selection and the view model's SelectedField, or both are cleared. The
 * view model then rebuilds its items, and those become the menu's source.
 */
using CECommonUI;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
	public partial class SortSettingsView : UserControl
	{
		public SortSettingsView()
		{
			this.InitializeComponent();
		}

		private void HandlePreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
		{
			CommonEventHandler.HandlePreviewMouseWheel(sender, e);
		}

		private void TextBox_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, base.DataContext);
		}

		private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
		{
			// The DataContext must be a SortViewModel and the sender a RadContextMenu, or the
			// calls below fail on null.
			SortViewModel sortViewModel = base.DataContext as SortViewModel;
			RadContextMenu radContextMenu = sender as RadContextMenu;

			GridViewRow row = radContextMenu.GetClickedElement<GridViewRow>();
			GridViewCell clickedcell = radContextMenu.GetClickedElement<GridViewCell>();
			// Only a click inside a data cell of a data row yields both elements. Anything else is
			// handled as a click outside the rows.
			if (row != null && clickedcell != null)
			{
				this.radGridView.SelectedItem = row.DataContext;
				sortViewModel.SelectedField = ((row != null) ? row.DataContext : null) as SortFieldViewModel;
				sortViewModel.ComposeContextMenu();
				radContextMenu.ItemsSource = sortViewModel.ContextMenuItems;
			}
			else
			{
				// Clearing the selection lets the composed menu offer only the items that need no
				// selected field.
				this.radGridView.SelectedItem = null;
				sortViewModel.SelectedField = null;
				sortViewModel.ComposeContextMenu();
			}
			// Set after either branch, so the menu always shows the freshly composed items.
			radContextMenu.ItemsSource = sortViewModel.ContextMenuItems;
		}

		private void TextEditorStyleFieldFixedValue_Loaded(object sender, RoutedEventArgs e)
		{
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, base.DataContext, "SelectedFieldFixedValue");
		}

		private void TextEditorStyleFieldDefaultValue_Loaded(object sender, RoutedEventArgs e)
		{
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, base.DataContext, "SelectedFieldDefaultValue");
		}
	}
}
