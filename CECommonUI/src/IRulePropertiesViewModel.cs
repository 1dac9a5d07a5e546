/*
 * Declares a rule-properties view model that holds rule settings and a Telerik collection of
 * tree-item children.
 */
using CECommon;
using Telerik.Windows.Data;

namespace CECommonUI
{
	public interface IRulePropertiesViewModel
	{
		IRuleSettings IBaseRule { get; set; }
	
		RadObservableCollection<TreeViewItemViewModel> Children { get; }		
	}

}
