/*
 * Code-behind for the locator list grid, which forwards context-menu and editor-loaded events to
 * shared CECommonUI handlers and stops the grid from deleting rows by itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public partial class LocatorsView : UserControl
    {
        public LocatorsView()
        {
            InitializeComponent();
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            try
            {
                // Makes the right-clicked cell the selected and current one before the shared
                // handler runs; any exception while finding the cell is ignored, so the menu
                // handling still continues.
                var GridViewCell = (sender as RadContextMenu).GetClickedElement<global::Telerik.Windows.Controls.GridView.GridViewCell>();
                if (GridViewCell != null)
                {
                    GridViewCell.IsSelected = true;
                    GridViewCell.IsCurrent = true;
                }
            }
            catch (Exception)
            {
            }

            CECommonUI.CommonEventHandler.GridContextMenu_Opening(DataContext, this.radGridView, this.GridContextMenu, e);
        }

        private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Cancels every deletion the grid starts itself.
            e.Cancel = true;
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedItemValue");
        }
    }
}
