/*
 * Node type that WorkflowGraphSource creates for Waypoint activities, and the type its endpoint
 * link pass looks up for flow condition activities.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using System.Diagnostics.CodeAnalysis;
using CEActCondition.Settings;

namespace SolveRia
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class ConditionNode : ActivityNode
	{
		#region Constructors

		public ConditionNode(ActivityContainer activity, Workflow workflow) : base (activity, workflow)
		{
		}

		#endregion

		#region Properties

		public FlowConditionSettings Settings
		{
			get
			{
				// Null when the activity's settings are not FlowConditionSettings.
				return (this.Activity.ActivitySettings as FlowConditionSettings);
			}
		}

		#endregion

    }
}
