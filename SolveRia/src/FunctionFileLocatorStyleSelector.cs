/*
 * Colours a recognition result cell as match, mismatch or empty by comparing the recognised value
 * for the cell's column with the expected value stored in MatchList. Rules are used by position,
 * so the list must hold at least three entries: index 0 match, 1 mismatch, 2 empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public class FunctionFileLocatorStyleSelector : StyleSelector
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
            var cell = container as GridViewCell;
            GridViewDataColumn myColumn = cell.Column as GridViewDataColumn;
            LocatorFunctionFileResultViewModel recognitionResult = (LocatorFunctionFileResultViewModel)item;

            // A result with no expected values is styled empty in every column.
            if (!recognitionResult.MatchList.Any())
            {
                return this.Rules[2].Style;
            }

            string result = null;
            // The column Name must not be null. Columns other than type and subtype leave result
            // null, so they end up empty or mismatch depending only on the expected value.
            switch (myColumn.Name.ToLower())
            {
                case "filename":
                case "":
                    return this.Rules[2].Style;
                case "type":
                    result = recognitionResult.Result.Type;
                    break;
                case "subtype":
                    if (!recognitionResult.HasSubType)
                    {
                        return this.Rules[2].Style;
                    }

                    result = recognitionResult.Result.SubType;
                    break;
                default:
                    break;
            }

            // Looks up the expected value by column name, ignoring case.
            var kvp2 = recognitionResult.MatchList.FirstOrDefault(p => p.Key.Equals(myColumn.Name, System.StringComparison.InvariantCultureIgnoreCase));
            var expected = kvp2.Value;

            if (result == null && string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[2].Style;//empty
            }

            if (result == null && !string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[1].Style;//mismatch, empty vs expected value
            }

            if (!string.IsNullOrWhiteSpace(result) && string.IsNullOrWhiteSpace(expected))
            {
                return this.Rules[1].Style;//mismatch, result value vs expected empty
            }

            // Here result is not null; equality ignores case, so a Type of invoice against an
            // expected INVOICE is a match.
            if (result.Equals(expected, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return this.Rules[0].Style;//match
            }

            return this.Rules[1].Style;//mismatch
        }
    }
}
