/*
 * Code-behind for the validation settings screen, with batch-field, document-field and
 * action-button grids that all share one ValidationSettingsViewModel. When a grid's context menu
 * opens, the right-clicked row becomes both the grid selection and the matching view-model
 * selection. The view model then composes its items, which are shown from ContextMenuItems. Rows
 * whose field is not applicable get every cell disabled as they load. The tags text box first
 * writes its text back by reflection and records the bound property and caret position, and only
 * then are the tag menu items composed.
 */
using CECommonUI;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public partial class ValidationSettingsView : UserControl
    {
        public ValidationSettingsView()
        {
            this.InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void RadGridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            // A null means the row's item is not a ValidationFieldViewModel, and such rows take
            // the enabling branch.
            var dataContext = e.Row.DataContext as ValidationFieldViewModel;

            if (dataContext != null && !dataContext.IsApplicable)
            {
                foreach (var cell in e.Row.Cells)
                {
                    cell.IsEnabled = false;
                }
            }
            else
            {
                // Re-enabling is explicit because RadGridView reuses row containers. Without it, a
                // container that once showed a non-applicable field would keep its cells disabled
                // for the next item.
                foreach (var cell in e.Row.Cells)
                {
                    cell.IsEnabled = true;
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

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, base.DataContext);
        }
        private void TextBoxTags_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Data.BindingExpression bexp = (sender as TextBox).GetBindingExpression(TextBox.TextProperty);
            // The Text binding's path names the view-model property, so a path of Foo resolves the
            // property Foo. The path must be a single property declared on the DataContext's type,
            // or GetProperty returns null and SetValue throws.
            PropertyInfo fieldPropertyInfo = this.DataContext.GetType().GetProperty(bexp.ParentBinding.Path.Path);
            // Writing the text now pushes unsaved edits to the view model before the menu is
            // composed, because a TextBox.Text binding updates its source only on focus loss by
            // default.
            fieldPropertyInfo.SetValue(this.DataContext, (sender as TextBox).Text);
            (this.DataContext as ValidationSettingsViewModel).LastPropertyInfo = fieldPropertyInfo;
            (this.DataContext as ValidationSettingsViewModel).LastCaretIndex = (sender as TextBox).CaretIndex;

            (this.DataContext as ValidationSettingsViewModel).ComposeContextMenuTags();
        }

        private void GridContextMenu_Opening_Batch(object sender, RadRoutedEventArgs e)
        {
            ValidationSettingsViewModel validationSettingsViewModel = base.DataContext as ValidationSettingsViewModel;
            RadContextMenu radContextMenu = sender as RadContextMenu;

            GridViewRow row = radContextMenu.GetClickedElement<GridViewRow>();
            GridViewCell clickedcell = radContextMenu.GetClickedElement<GridViewCell>();
            // Only a click inside a data cell of a data row yields both elements. Anything else
            // counts as a click outside the rows.
            if (row != null && clickedcell != null)
            {
                // Only the batch selection changes here, and an earlier document-field selection
                // stays in place.
                this.radGridViewBatch.SelectedItem = row.DataContext;
                validationSettingsViewModel.SelectedBatchField = (row.DataContext as ValidationFieldViewModel);
                validationSettingsViewModel.ComposeContextMenu();
            }
            else
            {
                // A click outside the rows clears both field grids and both view-model selections,
                // so the composed menu sees no selected field.
                this.radGridViewBatch.SelectedItem = null;
                this.radGridViewDocument.SelectedItem = null;
                validationSettingsViewModel.SelectedBatchField = null;
                validationSettingsViewModel.SelectedDocumentField = null;
                validationSettingsViewModel.ComposeContextMenu();
            }
            radContextMenu.ItemsSource = validationSettingsViewModel.ContextMenuItems;
        }

        private void GridContextMenu_Opening_Document(object sender, RadRoutedEventArgs e)
        {
            ValidationSettingsViewModel validationSettingsViewModel = base.DataContext as ValidationSettingsViewModel;
            RadContextMenu radContextMenu = sender as RadContextMenu;

            GridViewRow row = radContextMenu.GetClickedElement<GridViewRow>();
            GridViewCell clickedcell = radContextMenu.GetClickedElement<GridViewCell>();
            if (row != null && clickedcell != null)
            {
                // Mirrors the batch handler for the document grid and leaves the batch selection
                // untouched.
                this.radGridViewDocument.SelectedItem = row.DataContext;
                validationSettingsViewModel.SelectedDocumentField = (row.DataContext as ValidationFieldViewModel);
                validationSettingsViewModel.ComposeContextMenu();
            }
            else
            {
                // Same full reset as in the batch handler, so clicking outside either field grid
                // leaves neither field selected.
                this.radGridViewBatch.SelectedItem = null;
                this.radGridViewDocument.SelectedItem = null;
                validationSettingsViewModel.SelectedBatchField = null;
                validationSettingsViewModel.SelectedDocumentField = null;
                validationSettingsViewModel.ComposeContextMenu();
            }
            radContextMenu.ItemsSource = validationSettingsViewModel.ContextMenuItems;
        }

        private void GridContextMenu_OpeningActionButton(object sender, RadRoutedEventArgs e)
        {
            ValidationSettingsViewModel validationSettingsViewModel = base.DataContext as ValidationSettingsViewModel;
            RadContextMenu radContextMenu = sender as RadContextMenu;

            GridViewRow row = radContextMenu.GetClickedElement<GridViewRow>();
            GridViewCell clickedcell = radContextMenu.GetClickedElement<GridViewCell>();
            if (row != null && clickedcell != null)
            {
                // The action-button selection is separate, so the field-grid selections are
                // untouched in both branches.
                this.radGridViewActionButtons.SelectedItem = row.DataContext;
                validationSettingsViewModel.SelectedActionButton = (row.DataContext as ValidationActionButtonViewModel);
                validationSettingsViewModel.ComposeContextMenuActionButtons();
            }
            else
            {
                this.radGridViewActionButtons.SelectedItem = null;
                validationSettingsViewModel.SelectedActionButton = null;
                validationSettingsViewModel.ComposeContextMenuActionButtons();
            }
            // This menu also reads ContextMenuItems, but only after
            // ComposeContextMenuActionButtons has run instead of ComposeContextMenu.
            radContextMenu.ItemsSource = validationSettingsViewModel.ContextMenuItems;
        }
    }
}
