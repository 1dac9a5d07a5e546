/*
 * Styles a grid cell bound to a DataRowView from a semicolon-separated integer list stored in the
 * row's trailing items. SelectStyle maps the grid column's header to a table column index, reads
 * the integer at that index, and returns the Style of the first rule whose Value equals it, else
 * the base style.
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
    public class DatabaseLocatorStyleSelector : StyleSelector
    {
        private List<ConditionalStyleRule> _Rules;
        /// <summary>
        /// Created on first read and has no setter, so rules are added to this list; the first
        /// equal rule wins.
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
            // Skips table columns 0 and Count - 1; the header test is object equality, so only a
            // string header with the same text matches.
            for (int i = 1; i < dataRow.Row.Table.Columns.Count - 1; i++)
            {
                if (dataRow.Row.Table.Columns[i].ColumnName.Equals(column.Header))
                {
                    if (dataRow.Row.Table.Columns[0].ColumnName.Equals("Confidence"))
                    {
                        // The confidence list is the row's second-to-last item; table column i
                        // reads entry i - 1, and rule values must be ints to equal the parsed
                        // entry.
                        string confidences = dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 2].ToString();
                        foreach (ConditionalStyleRule rule in this.Rules)
                        {
                            if (System.Object.Equals(rule.Value, int.Parse(confidences.Split(';')[i - 1])))
                                return rule.Style;
                        }
                    }
                    else
                    {
                        //if we have a match, then the coords have been set, we use the coords for highlighting the relevant coords, otherwise (name, no match) we use the start/end coords
                        string coords = bool.Parse(dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 4].ToString()) ? dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 2].ToString() : dataRow.Row.ItemArray[dataRow.Row.ItemArray.Length - 3].ToString();
                        // Item Length - 4 must parse as a bool; only table columns 2 to Count - 6
                        // are styled, so with 10 columns i = 2 to 4 read entries 0 to 2.
                        if (i < dataRow.Row.Table.Columns.Count - 5 && i > 1)//We add one extra column, confidence, at the end, so the -5 instead of -4.
                        {
                            foreach (ConditionalStyleRule rule in this.Rules)
                            {
                                if (System.Object.Equals(rule.Value, int.Parse(coords.Split(';')[i - 2])))
                                    return rule.Style;
                            }

                        }
                    }
                    // A matched column with no rule hit gets the base style.
                    return base.SelectStyle(item, container); ;
                }
            }
            return base.SelectStyle(item, container);
        }
    }
}
