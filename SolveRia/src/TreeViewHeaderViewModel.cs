/*
 * Tree view header node that adds nothing of its own, passing parent, lazy-load flag and name to
 * its base.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class TreeViewHeaderViewModel : TreeViewItemViewModel
    {
        public TreeViewHeaderViewModel(bool bLazyLoadChildren, string name = "", TreeViewItemViewModel parent = null) : base(parent, bLazyLoadChildren, name)
        {
        }
    }
}
