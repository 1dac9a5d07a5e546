/*
 * Code-behind for a control built around a Telerik RadGridView. When the context menu opens, the
 * clicked cell is selected and made current, and then the shared CommonEventHandler builds the
 * menu. The control also blocks deletes through the grid and links a text editor to the
 * SelectedItemValue property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>Interaction logic for ProjectsView.xaml</summary>
public partial class ProjectsView : UserControl
{
    public ProjectsView()
    {
        InitializeComponent();
    }

    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
        // Errors while locating the clicked cell are ignored, so the shared menu handler below
        // still runs.
        try
        {
            var cell = ((RadContextMenu) sender).GetClickedElement<GridViewCell>();

            if (cell != null)
            {
                cell.IsSelected = true;

                cell.IsCurrent = true;
            }
        }
        catch (Exception) { }

        // This runs after the cell is selected, so the shared handler sees the clicked cell as the
        // current selection.
        CommonEventHandler.GridContextMenu_Opening(DataContext, radGridView, GridContextMenu, e);
    }

    private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
    {
        // Every delete started by the grid itself is cancelled, so rows cannot be removed that
        // way.
        e.Cancel = true;
    }      

    private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
    {
        CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
    }
}
