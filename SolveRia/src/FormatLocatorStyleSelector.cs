/*
 * Styles items of type LocatorFormatResultViewModel by comparing each rule's Value with the item's
 * IsResultValid and returning the first equal rule's Style.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public class FormatLocatorStyleSelector : StyleSelector
    {
        private List<ConditionalStyleRule> _Rules;
        /// <summary>
        /// Created on first read and has no setter, so rules are added to this list in priority
        /// order.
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
            // The item must be a LocatorFormatResultViewModel; Object.Equals is used, so Value
            // needs the same type as IsResultValid to match.
            LocatorFormatResultViewModel formatResult = (LocatorFormatResultViewModel)item;
            foreach (ConditionalStyleRule rule in this.Rules)
            {
                if (System.Object.Equals(rule.Value, formatResult.IsResultValid))
                {
                    return rule.Style;
                }
            }
            // No rule matched: returns null rather than the base selector's result.
            return null;
        }
    }
}
