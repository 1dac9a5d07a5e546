/*
 * Provides two grid helpers: a column that numbers rows by their position in the grid's items, and
 * a style selector that gives SearchRow items a style of their own. The row at index 0 shows no
 * number, so in the lookup dialog the search row stays blank and the results are numbered from 1.
 */
using CECommon.Structures;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CECommonUI
{
    public class RowNumberColumn : Telerik.Windows.Controls.GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            TextBlock textBlock = cell.Content as TextBlock;
            if (textBlock == null)
            {
                textBlock = new TextBlock();
            }

            // IndexOf gives the row's position in the bound items; both index 0 and -1 (item not
            // found) produce an empty cell.
            int rowIndex = DataControl.Items.IndexOf(dataItem);
            textBlock.Text = rowIndex > 0 ? string.Format("{0}", rowIndex) : "";

            return textBlock;
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (args.PropertyName == "DataControl" && this.DataControl != null && this.DataControl.Items != null)
            {
                // Cells are not re-created when rows are removed, so Refresh runs
                // CreateCellElement again to renumber the rest; after removing row 2 of 4, the
                // former rows 3 and 4 show 2 and 3.
                this.DataControl.Items.CollectionChanged += (s, e) =>
                {
                    if (e.Action == NotifyCollectionChangedAction.Remove)
                        this.Refresh();
                };
            }
        }
    }

    public class FieldLookupTemplateSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Every item that is not a SearchRow, result rows included, gets ResultRowStyle.
            if (item is SearchRow)
                return SearchRowStyle;
            else
                return ResultRowStyle;
        }


        public Style SearchRowStyle { get; set; }

        public Style ResultRowStyle { get; set; }
    }


}
