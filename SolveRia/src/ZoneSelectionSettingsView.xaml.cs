/*
 * Code-behind for the zone-selection settings control. It loads the XAML and forwards mouse-wheel
 * and text-box right-click events to CommonEventHandler. It disables every cell of a grid row
 * whose field is not applicable. For the tags text boxes, the current text is written into the
 * view model through the box's binding path before the tag context menu is composed.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>Interaction logic for ZoneSelectionSettingsView.xaml</summary>
public partial class ZoneSelectionSettingsView : UserControl
{
    public ZoneSelectionSettingsView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    private void RadGridView_RowLoaded(object sender, RowLoadedEventArgs e)
    {
        var item = e.Row.DataContext as ZoneSelectionFieldViewModel;

        // Both branches set every cell, so a row loaded earlier with other data keeps no stale
        // state; rows without a ZoneSelectionFieldViewModel stay enabled.
        if (item != null && !item.IsApplicable)
        {
            foreach (var cell in e.Row.Cells)
            {
                cell.IsEnabled = false;
            }
        }
        else
        {
            foreach (var cell in e.Row.Cells)
            {
                cell.IsEnabled = true;
            }
        }
    }

    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }

    private void TextBoxTags_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The binding path names the view-model property, which is set by reflection to the box's
        // current text, because a default TextBox binding updates only when focus is lost.
        var controlBindingExpr = ((TextBox)sender).GetBindingExpression(TextBox.TextProperty);

        var propertyInfo = DataContext.GetType().GetProperty(controlBindingExpr.ParentBinding.Path.Path);

        propertyInfo.SetValue(DataContext, ((TextBox)sender).Text);

        var viewModel = DataContext as ZoneSelectionSettingsViewModel;

        // The property and caret index are recorded on the view model before
        // ComposeContextMenuTags runs, marking which box and position the right-click came from.
        viewModel!.LastPropertyInfo = propertyInfo;

        viewModel.LastCaretIndex = ((TextBox)sender).CaretIndex;

        viewModel.ComposeContextMenuTags();
    }
}
