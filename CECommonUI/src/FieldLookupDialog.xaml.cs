/*
 * Code-behind for a lookup dialog whose grid columns are built at run time from the view model's
 * GridHeaders. Only search rows can be edited. Pressing Enter in the grid runs the search command,
 * and Save or a double-click on a result row runs the save command, each with the dialog as
 * parameter. Cancel closes the dialog with DialogResult false.
 */
using System.Windows;
using System.Windows.Input;

using CECommon.Structures;

using Telerik.Windows.Controls;

namespace CECommonUI
{
    /// <summary>
    /// Interaction logic for FieldLookupDialog.xaml
    /// </summary>
    public partial class FieldLookupDialog : RadWindow
    {
        public FieldLookupDialog(FieldLookupDialogViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;

			// A read-only "#" row number column always comes first, styled by the NumberRowStyle
			// resource.
			var rowNumberColumn = new RowNumberColumn();
			rowNumberColumn.Header = "#";
			rowNumberColumn.IsVisible = true;
			rowNumberColumn.IsReadOnly = true;
			rowNumberColumn.CellStyle = this.Resources["NumberRowStyle"] as Style;
			radGridViewItems.Columns.Add(rowNumberColumn);
			int i = 0;
            foreach (GridHeader gridHeader in vm.GridHeaders)
            {
                var gridViewDataColumn = new Telerik.Windows.Controls.GridViewDataColumn();
                // Header i binds to index i of each row's Results, so headers A and B give columns
                // bound to Results[0] and Results[1], after "#".
                gridViewDataColumn.DataMemberBinding = new System.Windows.Data.Binding("Results[" + i.ToString() + "]");
                gridViewDataColumn.DataMemberBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
                gridViewDataColumn.Header = gridHeader.Label;
                gridViewDataColumn.IsVisible = gridHeader.IsVisible;
                radGridViewItems.Columns.Add(gridViewDataColumn);
                i++;
            }
            if (radGridViewItems.Columns.Count > 0)
            {
                // The last column takes star width so the columns fill the grid's remaining width.
                radGridViewItems.Columns[radGridViewItems.Columns.Count - 1].Width = new GridViewLength(1, GridViewLengthUnitType.Star);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as FieldLookupDialogViewModel).SaveCommand.Execute(this);
        }

        private void radGridViewItems_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Only search rows can be edited; editing any other row, such as a result row, is
            // cancelled.
            if (! (e.Row.DataContext is SearchRow))
            {
                e.Cancel = true;
            }
        }

        private void radGridViewItems_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
				(DataContext as FieldLookupDialogViewModel).SearchCommand.Execute(this);
			}
        }

        private void radGridViewItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking only saves when the selected item is a result row.
            if (radGridViewItems.SelectedItem is ResultRow)
            {
                (DataContext as FieldLookupDialogViewModel).SaveCommand.Execute(this);
            }
        }
    }
}
