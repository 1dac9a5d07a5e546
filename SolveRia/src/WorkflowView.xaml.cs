using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommon.Structures;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace SolveRia;

/// <summary>
/// Interaction logic for WorkflowView.xaml: the workflow diagram and its palette. Changes made on
/// the diagram are carried into the workflow's activities and end points.
/// </summary>
public partial class WorkflowView : UserControl
{
    public WorkflowView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A palette item becomes a node, as a shape dropped from the palette does: the graph source
    /// makes the activity with the default profile of its kind.
    /// </summary>
    private void Gallery_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        var vm = DataContext as WorkflowViewModel;
        if ((sender as ListBox)?.SelectedItem is GalleryItem item && vm != null)
        {
            var info = new SerializationInfo();
            info["ActivityType"] = item.ActivityType.ToString();
            info["Content"] = item.Content;
            vm.GraphSource.AddNode(vm.GraphSource.DeserializeNode(null, info));
        }
    }

    private void Diagram_ItemsChanged(object sender, DiagramItemsChangedEventArgs e)
    {
        var vm = DataContext as WorkflowViewModel;
        // Ignore updates while the graph source rebuilds, or the workflow loses what it is loading
        if (vm == null || vm.GraphSource.IgnoreUpdates)
            return;

        switch (e.Action)
        {
            case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                foreach (var addedItem in e.NewItems)
                {
                    // A link from a condition adds an end point; any other activity has a single
                    // end point, which the link retargets.
                    if (addedItem is WorkflowLink link && link.Source is ActivityNode source && link.Target is WorkflowNodeBase target && link.EndPoint == null)
                    {
                        if (source is ConditionNode || source.Activity.SingleEndPoint == null)
                            source.Activity.EndPoints.Add(new WorkflowEndPoint());
                        link.EndPoint = source is ConditionNode ? source.Activity.EndPoints.Last() : source.Activity.SingleEndPoint;
                        link.EndPoint.TargetId = target.Id;
                        link.RefreshView();
                    }
                    if (addedItem is WorkflowNodeBase node && !vm.Workflow.Activities.Contains(node.Activity))
                        vm.Workflow.Activities.Add(node.Activity);
                }
                break;
            case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                var linksToRemove = new List<WorkflowLink>();
                foreach (var removedItem in e.OldItems)
                {
                    if (removedItem is WorkflowLink link && link.Source is WorkflowNodeBase source)
                        source.Activity.EndPoints.Remove(link.EndPoint);
                    if (removedItem is WorkflowNodeBase node)
                    {
                        vm.Workflow.Activities.Remove(node.Activity);
                        linksToRemove.AddRange(vm.GraphSource.Links.Where(p => p.Source == node || p.Target == node));
                    }
                }
                // Removed after the loop, so the links are not changed while they are enumerated
                linksToRemove.ForEach(p => vm.GraphSource.RemoveLink(p));
                break;
        }
    }

    private void Diagram_ShapeDoubleClicked(object sender, ShapeRoutedEventArgs e)
    {
        var vm = DataContext as WorkflowViewModel;
        if ((e.Shape as RadDiagramShape)?.Content is ActivityNode node)
        {
            vm.EditActivity(node.Activity, node);
        }
    }
}
