using System;
using System.Windows;
using System.Windows.Controls;
using CECommon.Interfaces;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>
///   Interaction logic for ProfilesView.xaml
/// </summary>
public partial class ProfilesView
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="ProfilesView"/> class.
    /// </summary>
    public ProfilesView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Selects the right-clicked cell first so the shared handler below works on that row rather
    /// than on the row selected before.
    /// </summary>
    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
        try
        {
            GridViewCell clickedCell = ((RadContextMenu)sender).GetClickedElement<GridViewCell>();
            if (clickedCell != null)
            {
                clickedCell.IsSelected = true;
                clickedCell.IsCurrent = true;
            }
        }
        catch (Exception)
        {
        }

        // Runs even when marking the cell failed, so the menu always gets its shared setup.
        CommonEventHandler.GridContextMenu_Opening(DataContext, radGridView, GridContextMenu, e);
    }

    /// <summary>
    /// Rows are only changed through the view, so the grid's own delete is always cancelled.
    /// </summary>
    private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
    {
        // Avoid deleting of the GridViewDataRows, we have to edit in the view!
        e.Cancel = true;
    }

    private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
    {
        // The property name is taken with nameof, so renaming SelectedItemValue keeps this binding
        // target in step.
        CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, nameof(IValidationFieldPresentation.SelectedItemValue));
    }
}
