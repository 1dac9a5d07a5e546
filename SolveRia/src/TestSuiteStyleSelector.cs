/*
 * Styles a test suite grid cell bound to a DataRowView from a semicolon-separated integer list in
 * the row's trailing items. The column at display position 0 reads entry 0; other columns are
 * mapped by header to a table column index i and read entry i. The first rule whose Value equals
 * the entry supplies the style, else the base style.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public class TestSuiteStyleSelector : StyleSelector
    {
        private List<ConditionalStyleRule> _Rules;
        /// <summary>
        /// Created on first read and has no setter; rules are added here and tried in list order.
        /// </summary>
        public List<ConditionalStyleRule> Rules
        {
            get
            {
                if (_Rules == null)
                {
                    _Rules = new List<ConditionalStyleRule>();
                }
                return _Rules;
            }
        }

        private IValueConverter _ConditionConverter;
        public IValueConverter ConditionConverter
        {
            get { return _ConditionConverter; }
            set { _ConditionConverter = value; }
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            GridViewCell cell = container as GridViewCell;
            GridViewDataColumn column = cell.Column as GridViewDataColumn;

            DataRowView dataRow = (DataRowView)item;

            if (column.DisplayIndex == 0)
            {
                // Item Length - 4 must parse as a bool: true reads the list at Length - 2, false
                // the one at Length - 3.
                string coords = bool.Parse(dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 4].ToString()) ? dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 2].ToString() : dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 3].ToString();
                foreach (ConditionalStyleRule rule in this.Rules)
                {
                    // Only int rule values can equal the parsed entry, since the comparison is
                    // against a boxed int.
                    if (System.Object.Equals(rule.Value, int.Parse(coords.Split(';')[0])))
                        return rule.Style;
                }
            }
            else
            {
                //for all other columns, we do the regular highlighting
                for (int i = 1; i < dataRow.Row.Table.Columns.Count - 1; i++)
                {
                    if (dataRow.Row.Table.Columns[i].ColumnName.Equals(column.Header))
                    {
                        //if we have a match, then the coords have been set, we use the coords for highlighting the relevant coords, otherwise (name, no match) we use the start/end coords
                        string coords = bool.Parse(dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 4].ToString()) ? dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 2].ToString() : dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 3].ToString();
                        // Only table columns 1 to Count - 6 are styled; with 10 columns, i = 1 to
                        // 4 read entries 1 to 4 and columns 5 to 8 get the base style.
                        if (i < dataRow.Row.Table.Columns.Count - 5)
                        {
                            foreach (ConditionalStyleRule rule in this.Rules)
                            {
                                if (System.Object.Equals(rule.Value, int.Parse(coords.Split(';')[i])))
                                    return rule.Style;
                            }

                        }
                        return base.SelectStyle(item, container); ;
                    }
                }
            }

            return base.SelectStyle(item, container);
        }
    }
}
