/*
 * A RuleNodeBase node type that adds no behavior, passing its activity container and Rulesflow
 * straight to the base constructor.
 */
using CEImport.Settings;

namespace SolveRia
{
    public class RuleStartNode : RuleNodeBase
    {
        public RuleStartNode(CEImport.Settings.ActivityContainer activity, Rulesflow workflow)
            :base(activity, workflow)
        {

        }
    }
}
