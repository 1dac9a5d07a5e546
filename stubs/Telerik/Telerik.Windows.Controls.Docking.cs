// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: the docking layout (RadDocking
// holding a RadSplitContainer of RadPaneGroups of RadPanes) and the tab control, each the WPF
// control of the same kind.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadDocking : ContentControl
    {
    }

    public class RadSplitContainer : ItemsControl
    {
    }

    public class RadTabControl : TabControl
    {
    }

    public class RadPaneGroup : RadTabControl
    {
    }

    public class RadPane : TabItem
    {
    }
}
