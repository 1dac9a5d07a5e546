/*
 * Code-behind that ties a Telerik RadGridView of extraction fields to an
 * ExtractionSettingsViewModel held in DataContext. On load the grid is sorted by IsInherited, and
 * as each row loads, its cells are locked or unlocked. Opening the context menu selects the
 * clicked field, has the view model compose one of two menus, and binds the result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommonUI;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Visibility = System.Windows.Visibility;
using CECommon;
using ExtractionMethodType = CECommon.Interfaces.SearchTypes;
using System.Windows.Controls.Primitives;

namespace SolveRia
{
    /// <summary>
    /// ExtractionSettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class ExtractionSettingsView : UserControl
    {
        public ExtractionSettingsView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel( sender, e );
        }

        private void RadGridView_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            // DataContext is assumed to be an ExtractionSettingsViewModel. Cells are locked only
            // when ParentProfileId holds its default value; for any other profile they are left
            // untouched.
            if ( ( DataContext as ExtractionSettingsViewModel ).Settings.ParentProfileId != default ) // Not parent profile
                return;
            
            ExtractionFieldViewModel inheritingExtractionField = e.Row.DataContext as ExtractionFieldViewModel;
            // Every cell in an inherited field's row is disabled, and every other row is enabled,
            // including one whose item is not an ExtractionFieldViewModel. Because each load sets
            // the state explicitly, a row never keeps the state from an earlier load.
            if (inheritingExtractionField != null && inheritingExtractionField.IsInherited)
            {
                foreach (GridViewCellBase cell in e.Row.Cells)
                {
                    cell.IsEnabled = false;
                }
            }
            else
            {
                foreach (GridViewCellBase cell in e.Row.Cells)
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
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            ExtractionSettingsViewModel vm = DataContext as ExtractionSettingsViewModel;
            RadContextMenu gridContextMenu = sender as RadContextMenu;
            GridViewRow row = gridContextMenu.GetClickedElement<GridViewRow>();
            GridViewCell cell = gridContextMenu.GetClickedElement<GridViewCell>();

            if (row != null && cell != null)
            {
                // The selection is set on both the grid and the view model before composing, so
                // the view model holds the clicked field while it builds the menu.
                radGridView.SelectedItem = row.DataContext;
                vm.SelectedField = row.DataContext as ExtractionFieldViewModel;

                if (cell.IsInEditMode)
                {
                    // For a cell being edited, the field menu from ComposeContextMenuFields is
                    // used unless the field's SearchType is above None and the column is not
                    // DefaultValue. For example, editing DefaultValue always gives the field menu,
                    // while editing another column of a field that has a search type gives the
                    // general menu.
                    if ( vm.SelectedField.SearchType > ExtractionMethodType.None && !cell.DataColumn.UniqueName.Equals( "DefaultValue" ) )
                    {
                        vm.ComposeContextMenu();
                    }
                    else
                    {
                        vm.ComposeContextMenuFields();
                    }
                }
                else
                {
                    vm.ComposeContextMenu();
                }
            }
            else
            {
                // When either the row or the cell is missing, both selections are cleared and the
                // general menu is composed.
                radGridView.SelectedItem = null;
                vm.SelectedField = null;
                vm.ComposeContextMenu();
            }

            // The menu shows whatever ContextMenuItems holds once composing is done.
            gridContextMenu.ItemsSource = vm.ContextMenuItems;
        }
        private void TextEditorStyleFieldFixedValue_Loaded(object sender, RoutedEventArgs e)
        {
			// Both editor Loaded handlers share one helper and differ only in the view-model
			// property name they pass.
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldFixedValue");
        }
        private void TextEditorStyleFieldDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldDefaultValue");
        }

        private void RadGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // An ascending sort on IsInherited places fields whose value is false before the
            // inherited ones; the column must exist under that unique name.
            Telerik.Windows.Controls.GridView.ColumnSortDescriptor Type_Inherite_ColumnSortDescriptor = new ColumnSortDescriptor
            {
                Column = radGridView.Columns[ "IsInherited" ],
                SortDirection = System.ComponentModel.ListSortDirection.Ascending
            };
            radGridView.SortDescriptors.Add( Type_Inherite_ColumnSortDescriptor );
        }
    }
}
