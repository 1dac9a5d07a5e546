/*
 * Chooses the style of a workflow diagram node from its runtime type, splitting activity nodes
 * further by their error flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    public class WorkflowNodeStyleSelector : StyleSelector
    {
        /// <summary>
        /// Each style is set from outside; an unset one gives its node type a null style.
        /// </summary>
        public Style ConditionNodeStyle { get; set; }
        public Style CompletionNodeStyle { get; set; }
        public Style CompletionErrorNodeStyle { get; set; }

        public Style ImportNodeStyle { get; set; }
        
        public Style EndNodeStyle { get; set; }

        public Style ActivityNodeStyle { get; set; }
        public Style ActivityErrorNodeStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Checks run condition, completion, completion error, import, activity; the first
            // match wins and unknown items get the base style.
            if (item is ConditionNode)
                return this.ConditionNodeStyle;
            else if (item is CompletionNode)
                return this.CompletionNodeStyle;
            else if (item is CompletionErrorNode)
                return this.CompletionErrorNodeStyle;
            else if (item is ImportNode)
                return this.ImportNodeStyle;
            else if (item is ActivityNode)
            {
                var activityNode = item as ActivityNode;

                if (!activityNode.IsError)
                    return this.ActivityNodeStyle;
                else
                    return this.ActivityErrorNodeStyle;
            }
            else
                return base.SelectStyle(item, container);
        }
    }
}
