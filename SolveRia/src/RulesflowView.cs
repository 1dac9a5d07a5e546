/*
 * Code-behind for a Telerik RadDiagram that edits a rules flow. The connection-manipulation
 * handlers vet each drag of a link end by node type and keep each workflow endpoint's TargetId in
 * step with what is drawn. Diagram_ItemsChanged copies added and removed shapes and links into the
 * view model's Rulesflow activities, but does nothing while GraphSource.IgnoreUpdates is set. The
 * refresh button sets that flag around clearing and reloading the graph, then lays the nodes out
 * again. The remaining handlers cover double-click editing, PDF export, Ctrl-gated zoom, wheel
 * scrolling and dismissing the alert banners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;



namespace SolveRia;

/// <summary>
/// Interaction logic for RulesflowView.xaml
/// </summary>
public partial class RulesflowView : UserControl
{
	/// <summary>
	/// MinimumZoom is set through the type name, so it is a static setting and applies to every
	/// RadDiagram in the process, not only this one.
	/// </summary>
	public RulesflowView()
	{
		this.InitializeComponent();

		// We need to show the other connectors in the diagram
		DiagramConstants.MinimumZoom = 0.1;
	}


	/// <summary>
	/// Runs when the user drops a dragged link end; any path that leaves Handled false lets the
	/// diagram apply the attach or detach, and marking it Handled refuses it.
	/// </summary>
	private void Diagram_ConnectionManipulationCompleted(object sender, ManipulationRoutedEventArgs e)
	{
		// A drop on empty canvas has no shape, so loose link ends are refused.
		if (e.Shape == null)
		{
			e.Handled = true;
			return;
		}

		var content = (e.Shape as RadDiagramShape).Content;
		var link = e.Connection.Content as WorkflowLink;


		switch (e.ManipulationStatus)
		{
			case ManipulationStatus.Attaching:
				// The connector position is recorded before the checks below, so even a refused
				// attach updates it on the link.
				link.SourceConnectorPosition = e.Connection.SourceConnectorPosition;
				// Only an unassigned end point is bound here, and not to a node refused below; a
				// link already pointing at a node keeps its TargetId.
				if ((e.ManipulationPoint.Type == ManipulationPointType.End) &&
					(link.EndPoint?.TargetId == Guid.Empty) && !(content is RuleStartNode) && link.Source != content)
				{
					(link.EndPoint.TargetId) = (content as RuleNodeBase).Id;
				}

				// The TargetId assignment above already skipped start nodes and self-links; these
				// checks only report the error and refuse the drop.
				if (content is RuleStartNode)
				{
					MessageHandler.SendRulesFlowError("Start nodes cannot be attached to.");
					e.Handled = true;
				}

				if (link.Source == content)
				{
					MessageHandler.SendRulesFlowError("A node cannot attach to itself.");
					e.Handled = true;
				}

				break;
			case ManipulationStatus.Detaching:
				break;
			case ManipulationStatus.Moving:
			// Dragging a whole connection is refused; only its ends may be moved.
			default:
				e.Handled = true;
				break;
		}
	}


	/// <summary>
	/// Runs when a drag begins and checks the node the link would leave. Completion, process and
	/// ignore nodes never act as a source, and a start node is refused once any of its endpoints
	/// already has a target.
	/// </summary>
	private void Diagram_ConnectionManipulationStarted(object sender, ManipulationRoutedEventArgs e)
	{
		if (e.Shape == null)
		{
			e.Handled = true;
			return;
		}

		var content = (e.Shape as RadDiagramShape).Content;

		switch (e.ManipulationStatus)
		{
			case ManipulationStatus.Attaching:
				if (content is RuleConditionNode)
				{
					// A condition may start another link only while at least one endpoint still
					// holds Guid.Empty; with every endpoint targeted, the drag is refused.
					if (!(content as RuleConditionNode).Activity.EndPoints.Any(p => p.TargetId == Guid.Empty))
					{
						MessageHandler.SendRulesFlowError("A rule condition can only have 2 targets assigned");
						e.Handled = true;
						return;
					}
				}
				else if (content is RuleCompletionNode)
				{
					MessageHandler.SendRulesFlowError("A completion is a final endpoint and cannot have a target assigned");
					e.Handled = true;
					return;
				}
				else if (content is RuleProcessNode)
				{
					MessageHandler.SendRulesFlowError("A process node is a final endpoint and cannot have a target assigned");
					e.Handled = true;
					return;
				}
				else if (content is RuleStartNode)
				{
					if ((content as RuleStartNode).Activity.EndPoints.Any(p => p.TargetId != Guid.Empty))
					{
						MessageHandler.SendRulesFlowError("A start node can only have a single target assigned");
						e.Handled = true;
						return;
					}
				}
				else if (content is RuleIgnoreNode)
				{
					MessageHandler.SendRulesFlowError("An ignore is a final endpoint and cannot have a target assigned");
					e.Handled = true;
					return;
				}

				break;
			case ManipulationStatus.Detaching:
			{
				// Detaching the far end clears that endpoint's TargetId at once, freeing the slot
				// before any reattach.
				if (e.ManipulationPoint.Type == ManipulationPointType.End)
					(e.Connection.Content as WorkflowLink).EndPoint.TargetId = Guid.Empty;

				if (e.ManipulationPoint.Type == ManipulationPointType.Start)
				{
					MessageHandler.SendRulesFlowError("A connection cannot be detached from its origin");
					e.Handled = true;
					return;
				}
			}

				break;
			case ManipulationStatus.Moving:
			default:
				e.Handled = true;
				break;
		}
	}

	/// <summary>
	/// Keeps Rulesflow.Activities and endpoint targets in line with the diagram; both alert banners
	/// are hidden on every change, even while updates are ignored.
	/// </summary>
	private void Diagram_ItemsChanged(object sender, DiagramItemsChangedEventArgs e)
	{
		if (DataContext == null)
			return;
		(this.DataContext as RulesflowViewModel).AlertErrorVisibility = Visibility.Collapsed;
		(this.DataContext as RulesflowViewModel).AlertMessageVisibility = Visibility.Collapsed;

		// The remove collection should be all we need to get rid of the properties in the workflow
		var vm = this.DataContext as RulesflowViewModel;
			// Dangling links are collected here and removed only after the whole switch. If
			// several nodes go in one change, each one adds every dangling link again, so the list
			// can hold duplicates.
			List<WorkflowLink> linksToRemove = new List<WorkflowLink>();

			// Ignore updates - or we lose parts of the rules we are trying to load
			if (vm.GraphSource.IgnoreUpdates)
				return;


		switch (e.Action)
		{
			case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
				foreach (var addedItem in e.NewItems)
				{
					var link = addedItem as WorkflowLink;
					if (link != null)
					{
							// For a condition, an endpoint already on the link is retargeted;
							// otherwise the first free slot is taken. For example, if EndPoints[0]
							// targets a node and EndPoints[1] is empty, the link binds to
							// EndPoints[1]. If both are taken, the link is left without an
							// endpoint.
							var condition = link.Source as RuleConditionNode;
							if (condition != null)
							{
								var linkId = (link.Target as RuleNodeBase).Id;

								// Resolve endpoints
								if (link.EndPoint != null)
									link.EndPoint.TargetId = linkId;
								else if (condition.Activity.EndPoints[0].TargetId == Guid.Empty)
								{
									link.EndPoint = condition.Activity.EndPoints[0];
									link.EndPoint.TargetId = linkId;
								}
								else if (condition.Activity.EndPoints[1].TargetId == Guid.Empty)
								{
									link.EndPoint = condition.Activity.EndPoints[1];
									link.EndPoint.TargetId = linkId;
								}
							}

							// Resolve rules "match" link to have source
							var rulesLink = link.Source as RuleStartNode;
							// For a start node, a missing single endpoint is created with the new
							// target; an existing one pointing elsewhere is retargeted, and the
							// link is bound to the last endpoint in both cases.
							if (rulesLink != null)
							{
								var targetId = (link.Target as RuleNodeBase).Id;
								if (rulesLink.Activity.SingleEndPoint == null)
								{
									(rulesLink.Activity.EndPoints).Add( new WorkflowEndPoint { TargetId = targetId});
									link.EndPoint = rulesLink.Activity.EndPoints.Last();
								}
								if (rulesLink.Activity.SingleEndPoint.TargetId != targetId)
								{
									rulesLink.Activity.SingleEndPoint.TargetId = targetId;
									link.EndPoint = rulesLink.Activity.EndPoints.Last();
								}
							}
							link.RefreshView();
					}

					var rule = addedItem as RuleNodeBase;
					if (rule != null)
					{
						// The Contains check stops an activity from being listed twice when its
						// shape is added again.
						if (!vm.Account.Rulesflow.Activities.Contains(rule.Activity))
						    vm.Account.Rulesflow.Activities.Add(rule.Activity);  
					}

				}

				break;
			case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:

				// Can't remove start node
				foreach (var removedItem in e.OldItems)
				{
					// Removing a start node is only reported here; its activity stays in the flow
					// until a refresh redraws the node.
					if (removedItem is RuleStartNode )
					{
						MessageHandler.SendRulesFlowError("Start nodes cannot be removed. Click refresh to undo.");
					}
					else
					{
						var link = removedItem as WorkflowLink;
						if (link != null)
						{
							// Resetting the matching source endpoint to Guid.Empty frees that
							// slot, so the start and condition checks allow a new link from it.
							var ruleId = (link.Source as RuleNodeBase);
							if (ruleId != null)
							{
								(ruleId.Activity.EndPoints).First(p => p.Id == link.EndPoint.Id).TargetId = Guid.Empty;
							}
						}

						var rule = removedItem as RuleNodeBase;
						if (rule != null)
						{
							// The node's own activity leaves the flow, and links left with a null
							// source or target are queued for removal.
							vm.Account.Rulesflow.Activities.Remove(rule.Activity);
							linksToRemove.AddRange((from p in vm.GraphSource.Links
								where (p.Source == null) || (p.Target == null)
								select (p as WorkflowLink)).ToList());
						}
					} 
				}
				break;
					case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
						break;
					default:
						break;
		}
			linksToRemove.ForEach(p => vm.GraphSource.RemoveLink(p));
	}

	/// <summary>
	/// IgnoreUpdates is true for the whole clear and reload, so any ItemsChanged raised meanwhile
	/// returns early instead of editing the activities. It is reset before FlowControl repositions
	/// the nodes.
	/// </summary>
	private void RadButtonRefresh_Click(object sender, RoutedEventArgs e)
	{
		var vm = this.DataContext as RulesflowViewModel;
		vm.GraphSource.IgnoreUpdates = true;
		this.diagram.Clear();
		vm.GraphSource.Refresh();
		vm.GraphSource.IgnoreUpdates = false;
		var flowController = new FlowControl(vm.GraphSource);
		flowController.DetermineControlPositions();
	}

	private void Diagram_ShapeDoubleClicked(object sender, ShapeRoutedEventArgs e)
	{
		var vm = this.DataContext as RulesflowViewModel;
		// After the edit, RefreshView pushes name and color changes to the shape.
		var s = (e.Shape.Content as RuleNodeBase);
		if (s != null)
		{
			vm.EditActivity(s.Activity, s);
			(e.Shape.Content as RuleNodeBase)?.RefreshView(); // We need to update after we have received name/color changes or we will lose them the next UI data flow
		}
	}

	private void RadButtonExportPdf_Click(object sender, RoutedEventArgs e)
	{
		var saveFileDialog = new SaveFileDialog
		{
			DefaultExt = "pdf",
			Filter = "Pdf files|*.pdf|All Files (*.*)|*.*",
			FileName = "workflow.pdf"
		};
		if (saveFileDialog.ShowDialog() == true)
		{
			// The enclosing bounds are widened by 30 on each side so the exported page keeps a
			// margin around the diagram.
			Rect bounds = this.diagram.CalculateEnclosingBounds(true, true);
			bounds = bounds.InflateRect(30);

			var document = new RadFixedDocument();
			document.Pages.Add(WorkflowExportHelper.ExportDiagram(this.diagram, bounds));

			var provider = new PdfFormatProvider();
			// The stream from the dialog is disposed once the single-page document is written.
			using (Stream output = saveFileDialog.OpenFile())
			{
				provider.Export(document, output);
			}
		}
	}

	/// <summary>
	/// Only the left Ctrl key enables zoom; with right Ctrl alone the zoom is still swallowed.
	/// </summary>
	private void Diagram_PreviewZoom(object sender, DiagramZoomEventArgs e)
	{
		// We require control-down for zooming
		if (!Keyboard.IsKeyDown(Key.LeftCtrl))
		{
			e.Handled = true;
		}
	}

	/// <summary>
	/// The wheel delta is used directly as the vertical offset, so one notch of 120 scrolls by 120.
	/// </summary>
	private void Diagram_MouseWheel(object sender, MouseWheelEventArgs e)
	{
		// The wheel means scroll vertically
		this.diagram.Scroll(0, e.Delta);
	}

	/// <summary>
	/// Clicking either banner hides it on the view model, and that view model is assumed to be the
	/// DataContext.
	/// </summary>
	private void AlertError_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
	{
		(this.DataContext as RulesflowViewModel).AlertErrorVisibility = Visibility.Collapsed;
	}

	private void AlertMessage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
	{
		(this.DataContext as RulesflowViewModel).AlertMessageVisibility = Visibility.Collapsed;
	}
}
