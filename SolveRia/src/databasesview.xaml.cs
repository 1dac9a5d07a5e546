/*
 * Databases grid view. A right-click selects the clicked cell before the shared context menu logic
 * runs. Row deletion by the grid is blocked, and a field editor's value assignment is handed to a
 * shared helper once the editor has loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DatabasesView.xaml
    /// </summary>
    public partial class DatabasesView : UserControl
    {
        public DatabasesView()
        {
            InitializeComponent();
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Finding the clicked cell can fail; any exception is swallowed so the shared menu
            // handler still runs.
            try
            {
                // find the cell that was right clicked
                var cell = ((Telerik.Windows.Controls.RadContextMenu)sender).GetClickedElement<GridViewCell>();
                if (cell != null)
                {
                    // Making the cell selected and current first means the shared handler acts on
                    // the row that was right-clicked.
                    cell.IsSelected = true;
                    cell.IsCurrent = true;
                }
            }
            catch (Exception)
            {
            }

            CommonEventHandler.GridContextMenu_Opening(this.DataContext, radGridView, GridContextMenu, e);
        }

        private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Cancelling every Deleting event stops the grid from removing rows on its own.
            e.Cancel = true;
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
            // We need to wait until control is loaded before assigning the SelectedItemValue.
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, "SelectedItemValue");
        }
    }
}
