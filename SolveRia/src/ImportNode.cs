/*
 * Node type that WorkflowGraphSource creates for Import activities; it adds nothing to
 * ActivityNode but gives them a distinct type.
 */
using CECommon;
using CECommon.Structures;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace SolveRia
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class ImportNode : ActivityNode
	{
		#region Constructors

		public ImportNode(ActivityContainer activity, Workflow workflow)
			: base(activity, workflow)
		{
		}

		#endregion

	}
}
