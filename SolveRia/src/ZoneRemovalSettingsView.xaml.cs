/*
 * Code-behind for the zone-removal settings control. It loads the XAML and forwards mouse-wheel,
 * text-box right-click and text-editor load events to CommonEventHandler. It also rebuilds the
 * grid's context menu each time it opens. The clicked row's item becomes both the grid selection
 * and the view model's SelectedField, or both are cleared when the click is outside a row. The
 * view model's ContextMenuItems then become the menu's items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>Interaction logic for ZoneRemovalSettingsView.xaml</summary>
public partial class ZoneRemovalSettingsView : UserControl
{
    public ZoneRemovalSettingsView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }

    private void TextEditorStyleFieldTextValue_Loaded(object sender, RoutedEventArgs e)
    {
        // nameof ties the property name passed to the shared handler to the ZoneRemovalViewModel
        // property, so a rename cannot leave a stale string.
        CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, nameof(ZoneRemovalViewModel.SelectedFieldTextValue));
    }

    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
        var viewModel = DataContext as ZoneRemovalViewModel;

        var radContextMenu = sender as RadContextMenu;

        var row = radContextMenu.GetClickedElement<GridViewRow>();

        var cell = radContextMenu.GetClickedElement<GridViewCell>();

        // A click counts as being on a row only when both a row and a cell were hit; anything
        // else, such as a header or empty space, takes the else branch.
        if (row != null && cell != null)
        {
            radGridView.SelectedItem = row.DataContext;

            viewModel!.SelectedField = row.DataContext as ZoneRemovalFieldViewModel;

            // A cell in edit mode gets the field-level menu with all four flags false; otherwise
            // the full menu is composed for the selected field.
            if (cell.IsInEditMode)
                viewModel.ComposeContextMenuFields(false, false, false, false);
            else
                viewModel.ComposeContextMenu();
        }
        else
        {
            radGridView.SelectedItem = null;

            viewModel!.SelectedField = null;

            viewModel.ComposeContextMenu();
        }

        // The items are assigned after composing, so the menu shows the list built for this
        // particular click.
        radContextMenu.ItemsSource = viewModel.ContextMenuItems;
    }
}
