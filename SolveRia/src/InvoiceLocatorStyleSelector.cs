/*
 * Colours an invoice recognition cell as match, mismatch or empty by comparing the recognised
 * field named like the grid column with the expected value from MatchList. Rules are taken by
 * position and need at least three entries: 0 match, 1 mismatch, 2 empty. Columns starting with
 * Invoice, and Currency, compare text ignoring case; all other columns compare as decimal amounts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CECommon.Interfaces;
using System.Windows.Data;

namespace SolveRia
{
    public class InvoiceLocatorStyleSelector : StyleSelector
    {
        private List<ConditionalStyleRule> _Rules;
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
            LocatorInvoiceResultViewModel recognitionResult = (LocatorInvoiceResultViewModel)item;

            if (!recognitionResult.MatchList.Any())
            {
                return Rules[2].Style;
            }

            // The column Name must be a key in MatchList and the name of a property on Result;
            // that property is read by reflection and cast to IAlternative, becoming null if it
            // holds another type.
            var expected = recognitionResult.MatchList[column.Name];
            var result = recognitionResult.Result.GetType().GetProperty(column.Name).GetValue(recognitionResult.Result) as IAlternative;
            if (result == null && string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[2].Style;//empty
            }

            if (result == null && !string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[1].Style;//mismatch, empty vs expected value
            }

            if (!string.IsNullOrWhiteSpace(result.Value) && string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[1].Style;//mismatch, result value vs expected empty
            }

            if (column.Name.StartsWith("Invoice") || column.Name.Equals("Currency"))
            {
                if (result.Value.Equals(expected, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.Rules[0].Style;//match
                }

                return this.Rules[1].Style;//mismatch
            }
            // Amount columns with a blank recognised value are empty when nothing was expected,
            // otherwise a mismatch.
            if (string.IsNullOrWhiteSpace(result.Value))
            {
                return string.IsNullOrWhiteSpace(expected) ? this.Rules[2].Style : this.Rules[1].Style;
            }

            // Commas become dots before invariant parsing, so a result of 12,50 and an expected
            // 12.5 both give 12.5 and match.
            var resultAmount = decimal.Parse(result.Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
            var expectedAmount = decimal.Parse(expected.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
            if (resultAmount != expectedAmount)
            {
                return this.Rules[1].Style;//mismatch
            }

            return this.Rules[0].Style;//match
        }
    }
}
