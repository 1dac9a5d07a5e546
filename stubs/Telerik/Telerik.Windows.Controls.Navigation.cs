// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: the tree view, list box,
// context menu, progress bar and button, each the WPF control of the same kind.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : TreeView
    {
        /// <summary>
        /// Setting selects the item's container when it is shown.
        /// </summary>
        public new object SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                if (ItemContainerGenerator.ContainerFromItem(value) is TreeViewItem item)
                    item.IsSelected = true;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();
    }

    public class RadTreeViewItem : TreeViewItem
    {
        /// <summary>
        /// The data item the container shows.
        /// </summary>
        public object Item => DataContext;

        public bool IsLoadOnDemandEnabled { get; set; }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();
    }

    public class RadListBox : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadListBoxItem();
    }

    public class RadListBoxItem : ListBoxItem
    {
    }

    public class RadContextMenu : ContextMenu
    {
        /// <summary>
        /// The element of type T under the mouse in the element the menu was opened on, or null.
        /// </summary>
        public T GetClickedElement<T>() where T : FrameworkElement
        {
            var target = PlacementTarget;
            DependencyObject element = target?.InputHitTest(Mouse.GetPosition(target)) as DependencyObject;
            while (element != null && !(element is T))
                element = VisualTreeHelper.GetParent(element);
            return element as T;
        }
    }

    public class RadProgressBar : ProgressBar
    {
    }

    public class RadButton : Button
    {
    }
}
