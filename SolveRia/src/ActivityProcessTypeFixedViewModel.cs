using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Base of the editors of a process type with fixed settings; each keeps its own settings.
    /// </summary>
    public class ActivityProcessTypeFixedViewModel : TreeViewItemViewModel
    {
        public ActivityProcessTypeFixedViewModel(TreeViewItemViewModel parent, ActivityProcessType type) : base(parent, false)
        {
        }
    }
}
