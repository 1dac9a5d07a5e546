/*
 * Chooses the style of a rules flow diagram node from its runtime node type, using the first
 * matching check and the base style for anything else.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    public class RulesflowNodeStyleSelector : StyleSelector
    {
        public Style RuleConditionNodeStyle { get; set; }
        public Style RuleStartNodeStyle { get; set; }
        public Style RuleIgnoreNodeStyle { get; set; }
        public Style RuleProcessNodeStyle { get; set; }
        public Style RuleCompletionNodeStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Tested in the order condition, ignore, completion, start, process; a node type
            // deriving from an earlier one takes the earlier style.
            if (item is RuleConditionNode)
                return this.RuleConditionNodeStyle;
            else if (item is RuleIgnoreNode)
                return this.RuleIgnoreNodeStyle;
            else if (item is RuleCompletionNode)
                return this.RuleCompletionNodeStyle;
            else if (item is RuleStartNode)
                return this.RuleStartNodeStyle;
            else if (item is RuleProcessNode)
                return this.RuleProcessNodeStyle;
            else
                return base.SelectStyle(item, container);
        }
    }
}
