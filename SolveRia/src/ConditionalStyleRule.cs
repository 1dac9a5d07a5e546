/*
 * Pairs a value with a Style; selectors either return the Style of the first rule whose Value
 * equals a computed value or pick rules by position.
 */
using System.Windows;

namespace SolveRia
{
    public class ConditionalStyleRule
    {
        private object _Value;
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        private Style _Style;
        public Style Style
        {
            get { return _Style; }
            set { _Style = value; }
        }
    }
}
