/*
 * Builds diagram nodes and links from a Rulesflow. The constructor stores the flow and calls
 * Refresh. Refresh first adds one node per activity, chosen by activity type. It then links a
 * RuleStartNode to the target of the first activity's single end point. Last, for each activity
 * with RuleSettings, it links that activity's condition node to the target of each of its end
 * points. IgnoreUpdates is true while this runs. The serialization overrides store the node
 * content as text and use the node's hash code as its id.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport.Settings;
using System;
using System.Linq;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using Telerik.Windows.Diagrams.Core;

namespace SolveRia
{
    public class RulesflowGraphSource : SerializableGraphSourceBase<NodeViewModelBase, WorkflowLink>
    {
        /// <summary>
        /// Set to true for the duration of Refresh and back to false at its end.
        /// </summary>
        public bool IgnoreUpdates;

        public RulesflowGraphSource(Rulesflow flow)
        {
            Rulesflow = flow;
            Refresh();
        }

        public Rulesflow Rulesflow { get; set; }

        internal void Refresh()
        {
            IgnoreUpdates = true;
            foreach (ActivityContainer activity in Rulesflow.Activities)
            {
                switch (activity.ActivityType)
                {
                    case ActivityTypes.RuleCondition:
                        AddNode(new RuleConditionNode(activity, Rulesflow));
                        break;
                    case ActivityTypes.Process:
                        AddNode(new RuleProcessNode(activity, Rulesflow));
                        break;
                    case ActivityTypes.StartWorkflow:
                        AddNode(new RuleStartNode(activity, Rulesflow));
                        break;
                    case ActivityTypes.EndWorkflow:
                        AddNode(new RuleCompletionNode(activity, Rulesflow));
                        break;
                    case ActivityTypes.Ignore:
                        AddNode(new RuleIgnoreNode(activity, Rulesflow));
                        break;
                    default:
                        // Any type other than the five handled here throws, which ends Refresh
                        // with IgnoreUpdates still true and the nodes added so far kept.
                        throw new Exception("Unhandled activitytype: " + activity.ActivityType);
                }
            }

            // First throws if the flow has no activities. Only the first activity's SingleEndPoint
            // is linked here.
            WorkflowEndPoint endPoint = Rulesflow.Activities.First().SingleEndPoint;
            if (endPoint != null)
            {
                RuleNodeBase sourceNode = null;
                // The source is the last RuleStartNode seen in Items before the target. If the
                // target comes first, the link is created with a null source.
                foreach (var item in Items)
                {
                    if (item is RuleStartNode startNode)
                    {
                        sourceNode = startNode;
                    }
                    if (item is RuleNodeBase node)
                    {
                        if (node.Id == endPoint.TargetId)
                        {
                            AddLink(new WorkflowLink(sourceNode, node) { EndPoint = endPoint });
                            break;
                        }
                    }
                }
            }

            // The source is found by reference equality on Activity and only among
            // RuleConditionNode items. An activity with RuleSettings whose node is of another type
            // leaves sourceNode null.
            foreach (ActivityContainer activity in Rulesflow.Activities.Where(p => p.ActivitySettings is RuleSettings))
            {
                RuleConditionNode sourceNode = null;
                foreach (var item in Items)
                {
                    if (item is RuleConditionNode node)
                    {
                        if (node.Activity == activity)
                        {
                            sourceNode = node;
                            break;
                        }
                    }
                }
                // Each end point gets at most one link, to the first node whose Id matches its
                // TargetId. An end point with no matching node gets no link.
                foreach (WorkflowEndPoint endpoint in activity.EndPoints)
                {
                    foreach (var item in Items)
                    {
                        if (item is RuleNodeBase node)
                        {
                            if (node.Id == endpoint.TargetId)
                            {
                                AddLink(new WorkflowLink(sourceNode, node) { EndPoint = endpoint });
                                break;
                            }
                        }
                    }
                }
            }


            IgnoreUpdates = false;
        }

        public override void SerializeNode(NodeViewModelBase node, SerializationInfo info)
        {
            base.SerializeNode(node, info);
            // Stores the content as its ToString text under "Content", in addition to what the
            // base class writes.
            if (node.Content != null)
            {
                info["Content"] = node.Content.ToString();
            }
        }


        public override string GetNodeUniqueId(NodeViewModelBase node)
        {
            if (node != null)
            {
                // Returns the hash code as text, so ids are only as distinct as the nodes' hash
                // codes. A null node gives an empty string.
                return node.GetHashCode().ToString();
            }
            return string.Empty;
        }


        public override object CreateNode(IShape shape)
        {
            // Copies the shape's content onto the new node when the base returns a
            // NodeViewModelBase; otherwise the node is returned as the base made it.
            var node = base.CreateNode(shape);
            if (shape.Content != null)
            {
                if (node is NodeViewModelBase nodeViewModel)
                {
                    nodeViewModel.Content = shape.Content;
                }
            }
            return node;
        }
    }
}
