/*
 * Diagram link view model that carries the WorkflowEndPoint it was built from and shows that
 * endpoint's description as its label.
 */
using CECommon.Structures;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using Telerik.Windows.Diagrams.Core;

namespace SolveRia
{
    public class WorkflowLink : LinkViewModelBase<NodeViewModelBase>
    {
		#region Constructors

		public WorkflowLink(NodeViewModelBase source, NodeViewModelBase target) : base(source, target)
		{
			// Only this constructor sets the filled arrow cap; the parameterless one leaves the
			// default.
			this.TargetCapType = CapType.Arrow1Filled;
		}

        public WorkflowLink()
        {
        }

		#endregion

		#region Properties

		/// <summary>
		/// Never null: gives an empty string when there is no endpoint or no description.
		/// </summary>
		public string Description { get { return (this.EndPoint == null) ? "" : (this.EndPoint.Description ?? ""); } }

		public WorkflowEndPoint EndPoint { get; set; }

        public string SourceConnectorPosition { get; set; }

        #endregion

        /// <summary>
        /// Changes to the endpoint's description are not announced by this class; call this after
        /// editing them so bindings re-read Description.
        /// </summary>
        public void RefreshView()
		{
			this.OnPropertyChanged("Description");
		}
		public override string ToString()
		{
			return this.Description;
		}
	}
}
