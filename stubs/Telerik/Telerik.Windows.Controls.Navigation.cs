// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls: the tree view, list box,
// context menu, progress bar and button, each the WPF control of the same kind; the tree view's
// item events and drag-drop options (drop positions, actions and visual in
// Telerik.Windows.Controls.TreeView).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.TreeView;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        /// <summary>
        /// Settable and bindable, unlike the WPF tree's; it follows the selection made in the tree.
        /// </summary>
        public static new readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(RadTreeView),
                new PropertyMetadata((d, e) => ((RadTreeView)d).Select(e.NewValue)));

        /// <summary>
        /// Setting selects the item's container when it is shown.
        /// </summary>
        public new object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        private void Select(object value)
        {
            if (ItemContainerGenerator.ContainerFromItem(value) is TreeViewItem item)
                item.IsSelected = true;
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SetCurrentValue(SelectedItemProperty, e.NewValue);
        }

        /// <summary>
        /// Raised for the container of every item, at any level, when it is prepared.
        /// </summary>
        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;

        /// <summary>
        /// Raised, with the item as source, when an item with load on demand enabled expands.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> LoadOnDemand;

        public void ExpandAll()
        {
            foreach (object item in Items)
                if (ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
                    container.ExpandSubtree();
        }

        internal void OnItemPrepared(RadTreeViewItem item) => ItemPrepared?.Invoke(this, new RadTreeViewItemPreparedEventArgs { PreparedItem = item });

        internal void OnLoadOnDemand(RadTreeViewItem item) => LoadOnDemand?.Invoke(this, new RadRoutedEventArgs(null, item));

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            OnItemPrepared((RadTreeViewItem)element);
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        /// <summary>
        /// The data item the container shows.
        /// </summary>
        public object Item => DataContext;

        public bool IsLoadOnDemandEnabled { get; set; }

        /// <summary>
        /// 0 for the tree's own items, one more for each item above.
        /// </summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (var parent = ItemsControlFromItemContainer(this); parent is RadTreeViewItem item; parent = ItemsControlFromItemContainer(item))
                    level++;
                return level;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            this.ParentOfType<RadTreeView>()?.OnItemPrepared((RadTreeViewItem)element);
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);
            if (IsLoadOnDemandEnabled)
                this.ParentOfType<RadTreeView>()?.OnLoadOnDemand(this);
        }
    }

    public class RadTreeViewItemPreparedEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewItem PreparedItem { get; set; }
    }

    /// <summary>
    /// What a tree view drag carries, found in the drag data under Key.
    /// </summary>
    public class TreeViewDragDropOptions
    {
        public const string Key = "TreeViewDragDropOptionsKey";

        public RadTreeViewItem DragSourceItem { get; set; }
        public IEnumerable<object> DraggedItems { get; set; }
        public RadTreeViewItem DropTargetItem { get; set; }
        public DropPosition DropPosition { get; set; }
        public DropAction DropAction { get; set; }
        public object DragVisual { get; set; }

        public void UpdateDragVisual()
        {
        }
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
        /// Attached to an element, the menu becomes the element's context menu.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu),
                new PropertyMetadata((d, e) => ((FrameworkElement)d).ContextMenu = (ContextMenu)e.NewValue));

        public static RadContextMenu GetContextMenu(DependencyObject element) => (RadContextMenu)element.GetValue(ContextMenuProperty);

        public static void SetContextMenu(DependencyObject element, RadContextMenu value) => element.SetValue(ContextMenuProperty, value);

        /// <summary>
        /// The element the menu was opened on.
        /// </summary>
        public UIElement UIElement => PlacementTarget;

        /// <summary>
        /// Raised as the menu opens; marking it handled closes the menu again.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Opening;

        protected override void OnOpened(RoutedEventArgs e)
        {
            var args = new RadRoutedEventArgs(null, this);
            Opening?.Invoke(this, args);
            if (args.Handled)
                IsOpen = false;
            base.OnOpened(e);
        }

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

namespace Telerik.Windows.Controls.TreeView
{
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }

    public enum DropAction
    {
        None,
        Move,
        Copy,
        Delete
    }

    public class TreeViewDragVisual : ContentControl
    {
        public bool IsDropPossible { get; set; }
        public string DropActionText { get; set; }
    }
}
