/*
 * Code-behind for the document review settings view, which connects a fields grid, tag text boxes
 * and context menus to DocReviewSettingsViewModel. When a grid row loads, its cells are enabled or
 * disabled according to the field's IsApplicable flag. Opening the grid menu sets both the grid
 * selection and the view model's SelectedField before the menu items are composed, so the items
 * match the row that was clicked. A right mouse press on a tag text box pushes the box's text into
 * its bound property and records that property and the caret position, then builds the tags menu.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Input;

namespace SolveRia
{
    public partial class DocReviewSettingsView : UserControl
    {
        public DocReviewSettingsView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
        private void RadGridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = (e.Row.DataContext as DocReviewFieldViewModel);
            // Cells are disabled only when the row holds a DocReviewFieldViewModel whose
            // IsApplicable is not true; rows with any other DataContext stay enabled.
            if (row != null && row.IsApplicable != true)
            {
                foreach (GridViewCellBase item in e.Row.Cells)
                {
                    item.IsEnabled = false;
                }                    
            }
            else
            {
                // Both branches set IsEnabled, so a row never keeps the cell state from an earlier
                // load.
                foreach (GridViewCellBase item in e.Row.Cells)
                {
                    item.IsEnabled = true;
                }
            }
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void ExtractionSettingsView_ExtractionFieldsChanged()
        {           


        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }

        private void TextBoxTags_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Finds the view-model property this text box is bound to from the binding path, for
            // example a path of "Tags" resolves to a property named Tags.
            var bindedProperties = (sender as TextBox).GetBindingExpression(TextBox.TextProperty);
            var propertyInfo = this.DataContext.GetType().GetProperty(bindedProperties.ParentBinding.Path.Path);
            // Writes the current text straight to the property, so the view model has it before
            // the menu is built, without waiting for the binding to update.
            propertyInfo.SetValue(this.DataContext, (sender as TextBox).Text);
            (this.DataContext as DocReviewSettingsViewModel).LastPropertyInfo = propertyInfo;
            (this.DataContext as DocReviewSettingsViewModel).LastCaretIndex = (sender as TextBox).CaretIndex;
            (this.DataContext as DocReviewSettingsViewModel).ComposeContextMenuTags();
        }
        private void GridContextMenu_Opening_Document(object sender, RadRoutedEventArgs e)
        {
            var viewModel = DataContext as DocReviewSettingsViewModel;
            var menu = (sender as RadContextMenu);
            // Both the row and the cell must be found; a click on a header or on empty grid space
            // leaves them null.
            var row = menu.GetClickedElement<GridViewRow>();
            var cell = menu.GetClickedElement<GridViewCell>();
            if (row != null && cell != null)
            {
                // Selecting the row in the grid and in the view model keeps both on the same
                // field.
                radGridViewDocument.SelectedItem = row.DataContext;
                viewModel.SelectedField = row.DataContext as DocReviewFieldViewModel;
                viewModel.ComposeContextMenu();
            }
            else
            {
                // Clear the selection so the menu is built for no field rather than for the last
                // selected one.
                radGridViewDocument.SelectedItem = null;
                viewModel.SelectedField = null;
                viewModel.ComposeContextMenu();
            }
            // Assigned after ComposeContextMenu in both branches, so the menu always shows the
            // list that was just rebuilt.
            menu.ItemsSource = viewModel.ContextMenuItems;
        }
    }
}
