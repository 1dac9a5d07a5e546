/*
 * Code-behind for a grid of field rows that builds the right-click menu from the clicked row and
 * cell, and forwards text box and editor events to CommonEventHandler. Opening the menu first
 * syncs the grid selection and the view model's SelectedField with the clicked row. It then asks
 * the ClassificationFieldsViewModel to compose its items and finally binds the menu to
 * ContextMenuItems, so composing must come before that assignment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using CECommonUI;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for ClassificationFieldsView.xaml
	/// </summary>
	public partial class ClassificationFieldsView : UserControl, IComponentConnector, IStyleConnector
	{
		#region Constructors

		public ClassificationFieldsView()
		{
			InitializeComponent();
		}

		#endregion

		private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
		}

		private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
		{
			ClassificationFieldsViewModel viewModel = this.DataContext as ClassificationFieldsViewModel;
			RadContextMenu contextMenu = sender as RadContextMenu;

			GridViewRow clickedRow = contextMenu.GetClickedElement<GridViewRow>();
			GridViewCell clickedCell = contextMenu.GetClickedElement<GridViewCell>();
			// Both a row and a cell must be found under the pointer. A click outside a data cell
			// clears both selections and composes the menu with no field selected.
			if ((clickedRow != null) && (clickedCell != null))
			{
				radGridView.SelectedItem = clickedRow.DataContext;
				viewModel.SelectedField = clickedRow.DataContext as ClassificationFieldViewModel;
				if (clickedCell.IsInEditMode == true)
				{
					// While the cell is being edited, a negative SearchType or the DefaultValue
					// column gets a menu composed with all four flags false. Any other case builds
					// the full menu.
					if (((int)viewModel.SelectedField.SearchType < 0) ||
						(clickedCell.DataColumn.UniqueName.Equals("DefaultValue") == true))
					{
						viewModel.ComposeContextMenuFields(false, false, false, false);
					}
					else
					{
						viewModel.ComposeContextMenu();
					}
				}
				else
				{
					viewModel.ComposeContextMenu();
				}
			}
			else
			{
				radGridView.SelectedItem = null;
				viewModel.SelectedField = null;
				viewModel.ComposeContextMenu();
			}

			contextMenu.ItemsSource = viewModel.ContextMenuItems;
		}

		private void TextEditorStyleFieldFixedValue_Loaded(object sender, RoutedEventArgs e)
		{
			// The two editor Loaded handlers differ only in the property name string they pass to
			// the shared handler.
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldFixedValue");
		}

		private void TextEditorStyleFieldDefaultValue_Loaded(object sender, RoutedEventArgs e)
		{
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldDefaultValue");
		}
	}
}
