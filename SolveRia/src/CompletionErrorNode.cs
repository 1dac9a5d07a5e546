/*
 * Node type that WorkflowGraphSource creates for ErrorCompletion activities; it adds nothing to
 * ActivityNode, but it gives these activities their own type.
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

namespace SolveRia
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class CompletionErrorNode : ActivityNode
	{
        public CompletionErrorNode(ActivityContainer activity, Workflow workflow)
			: base(activity, workflow)
		{
		}
	}
}
