/*
 * Declares a view model that holds a workflow and a Telerik collection of tree-item children.
 */
using CECommon.Interfaces;
using Telerik.Windows.Data;

namespace CECommonUI
{
	public interface IWorkflowViewModel
	{
		IWorkflow IWorkflow { get; set; }
		
		RadObservableCollection<TreeViewItemViewModel> Children { get; }
	}
}
