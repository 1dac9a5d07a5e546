/*
 * Code-behind for the field formatters grid view. Before the context menu opens, it selects the
 * clicked cell and then defers to CommonEventHandler. It blocks the grid's own row deletion and
 * forwards the loading of the value editor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CECommonUI;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormattersView.xaml
  /// </summary>
  public partial class FieldFormattersView : UserControl
  {
    public FieldFormattersView() => InitializeComponent();

    /// <summary>
    /// The clicked cell is made selected and current first, so the shared opening handler sees the
    /// row under the pointer.
    /// </summary>
    private void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
    {
      try
      {
        // Select underlying grid item to anchor the menu
        GridViewCell cell = (sender as RadContextMenu).GetClickedElement<GridViewCell>();

        if( cell != null )
        { 
          cell.IsSelected = true;
          cell.IsCurrent = true;
        }
      }
      catch (Exception)
      { 
      }

      // This runs even if locating the cell threw, because that exception is swallowed, so the
      // menu is still prepared.
      CommonEventHandler.GridContextMenu_Opening(DataContext, radGridView, GridContextMenu, e);
    }

    private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
    {
      // Every delete that the grid raises itself is cancelled, so rows are not removed by the
      // grid's built-in delete gesture.
      e.Cancel = true;
    }

    private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
    {
      // The view model property name "SelectedItemValue" is handed to the shared handler along
      // with the editor and the DataContext.
      CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
    }
  }
}
