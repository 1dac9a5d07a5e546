/*
 * Code-behind for the workflows grid. It selects the right-clicked cell before shared context-menu
 * setup, cancels the grid's own deletes, and hands loaded value editors to a shared handler bound
 * to "SelectedItemValue".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>
/// Interaction logic for WorkflowsView.xaml
/// </summary>
public partial class WorkflowsView : UserControl
{
    public WorkflowsView()
    {
        InitializeComponent();
    }

    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
        try
        {
            // Marks the clicked cell as selected and current, so its row is the grid's current
            // item before the shared handler runs. Any exception here is swallowed, so the shared
            // handler is still reached.
            GridViewCell cell = (sender as RadContextMenu)!.GetClickedElement<GridViewCell>();
            if (cell != null)
            {
                cell.IsSelected = true;
                cell.IsCurrent = true;
            }
        }
        catch (Exception)
        {
        }

        CommonEventHandler.GridContextMenu_Opening(DataContext, radGridView, GridContextMenu, e);
    }

    private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
    {
        // Cancelling here stops every delete the grid raises itself.
        e.Cancel = true;
    }

    private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
    {
        CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
    }
}
