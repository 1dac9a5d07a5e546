/*
 * Keeps a Telerik diagram graph source in step with a Workflow. RefreshWorkflow clears the graph,
 * adds one node per activity, picking a subclass by activity type, and then adds links from
 * endpoints, so nodes always exist before links look them up. The deserialize and create overrides
 * build nodes for shapes restored from serialized data. Each such node gets a new activity with a
 * name that is unique in the workflow and the default settings id. IgnoreUpdates is raised during
 * a rebuild.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using Telerik.Windows.Diagrams.Core;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace SolveRia
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class WorkflowGraphSource : SerializableGraphSourceBase<NodeViewModelBase, WorkflowLink>
    {
		#region Private variables
		/// <summary>
		/// Set true for the duration of RefreshWorkflow's rebuild and false when it finishes.
		/// </summary>
		public bool IgnoreUpdates = false;
		#endregion

		#region Constructors

		public WorkflowGraphSource(Workflow workflow)
		{
			this.Workflow = workflow;

			// Populates the graph at construction, so it matches the workflow at once.
			RefreshWorkflow();
		}

		#endregion

		#region Properties

		public Workflow Workflow { get; set; }

        #endregion

        #region Functions

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		internal void RefreshWorkflow()
		{
			IgnoreUpdates = true;
			// Clearing first stops repeated refreshes from duplicating nodes and links.
			this.Clear();

            foreach (ActivityContainer activity in Workflow.Activities)
            {
				// The same type-to-node mapping as in DeserializeNode; keep the two switches in
				// step.
				switch (activity.ActivityType)
				{
					case ActivityTypes.Waypoint:
						this.AddNode(new ConditionNode(activity, this.Workflow));
						break;

					case ActivityTypes.Completion:
						this.AddNode(new CompletionNode(activity, this.Workflow));
						break;

					case ActivityTypes.ErrorCompletion:
						this.AddNode(new CompletionErrorNode(activity, this.Workflow));
						break;

					case ActivityTypes.Import:
						this.AddNode(new ImportNode(activity, this.Workflow));
						break;

					default:
						this.AddNode(new ActivityNode(activity, this.Workflow));
						break;
				}
            }

			// First link pass: activities other than Waypoints with a single endpoint.
			foreach (var startParent in Workflow.Activities.Where(p => p.ActivityType != ActivityTypes.Waypoint && p.SingleEndPoint != null))
			{
				var startNode = base.Items.OfType<ActivityNode>().FirstOrDefault(p => p.Activity == startParent);
				// The target is matched by node Id against the endpoint's TargetId; the link is
				// skipped if either node is missing.
				var endNode = base.Items.OfType<WorkflowNodeBase>().FirstOrDefault(p => p.Id == startParent.SingleEndPoint.TargetId);
				if (startNode != null && endNode != null)
				{
					this.AddLink(new WorkflowLink(startNode, endNode) { EndPoint = startParent.SingleEndPoint });
				}
			}

			// Second link pass: one link for each endpoint of a flow condition activity; endpoints
			// whose target node is not found are skipped.
			foreach (var startParent in Workflow.Activities.Where(p => p.ActivitySettings is CEActCondition.Settings.FlowConditionSettings))
			{
				var startNode = base.Items.OfType<ConditionNode>().FirstOrDefault(p => p.Activity == startParent);

				foreach (var endPoint in startParent.EndPoints)
				{
					var endNode = base.Items.OfType<WorkflowNodeBase>().FirstOrDefault(p => p.Id == endPoint.TargetId);
					if (endNode != null)
					{
						this.AddLink(new WorkflowLink(startNode, endNode) { EndPoint = endPoint });
					}
				}
			}
			IgnoreUpdates = false;
		}

        public override void SerializeNode(NodeViewModelBase node, SerializationInfo info)
        {
            base.SerializeNode(node, info);

            // Content is stored as its string form, so DeserializeNode restores a string.
            if (node.Content != null)
            {
                info["Content"] = node.Content.ToString();
            }
        }

        public override NodeViewModelBase DeserializeNode(Telerik.Windows.Diagrams.Core.IShape shape, SerializationInfo info)
        {
			// ActivityType must be present and must name an enum member; Enum.Parse throws
			// otherwise.
			var activityType = (ActivityTypes)Enum.Parse(typeof(ActivityTypes), info["ActivityType"].ToString());

			var activity = new ActivityContainer { Name = activityType.ToString(), ActivityType = activityType };
			int count = 1;
			string tempName = activity.Name;
			// Case-insensitive uniqueness: if "Classifier" exists the name becomes "Classifier_1",
			// then "Classifier_2" if that is also taken. The activity is not added to
			// Workflow.Activities here.
			while (Workflow.Activities.Any(p => p.Name.Equals(tempName, StringComparison.CurrentCultureIgnoreCase)))
			{
				tempName = activity.Name + "_" + count++;
			}
			activity.Name = tempName;

			NodeViewModelBase newNode = null;
			switch (activity.ActivityType)
			{
				case ActivityTypes.Waypoint:
					newNode = new ConditionNode(activity, this.Workflow);
					break;

				case ActivityTypes.Completion:
					newNode = new CompletionNode(activity, this.Workflow);
					break;

				case ActivityTypes.ErrorCompletion:
					newNode = new CompletionErrorNode(activity, this.Workflow);
					break;

				case ActivityTypes.Import:
					newNode = new ImportNode(activity, this.Workflow);
					break;

				default:
					newNode = new ActivityNode(activity, this.Workflow);
					break;
			}
			// Every restored activity starts with its type's default settings id.
			activity.ActivitySettingsId = ProfilesCollection.GetDefaultSettingsId(activity.ActivityType);

			if (info["Content"] != null)
            {
                newNode.Content = info["Content"].ToString();
            }

            if (info[NodeUniqueIdKey] != null)
            {
                var guid = info[NodeUniqueIdKey].ToString();
                // The node is cached under its saved unique id.
                this.CachedNodes[guid] = newNode;
            }
            return newNode;
        }

        public override string GetNodeUniqueId(NodeViewModelBase node)
        {
            if (node != null)
            {
                // The hash code, as a string, serves as the unique id; null gives an empty string.
                return node.GetHashCode().ToString();
            }
            return string.Empty;
        }

        public override object CreateNode(Telerik.Windows.Diagrams.Core.IShape shape)
        {
            var node = base.CreateNode(shape);

            // Copies the shape's content onto the new node view model when there is any.
            if (shape.Content != null)
            {
                (node as NodeViewModelBase).Content = shape.Content;
            }

            return node;
        }

        #endregion
    }
}
