using System.Windows;

namespace SolveRia
{
    /// <summary>
    /// A style a style selector gives the rows whose value equals Value.
    /// </summary>
    public class ConditionalStyleRule
    {
        public object Value { get; set; }

        public Style Style { get; set; }
    }
}
