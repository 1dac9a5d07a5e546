/*
 * Static handlers that views wire to Telerik and WPF control events. The context menu handlers
 * select the grid row, list item or tree item under the pointer. They then ask the view model to
 * compose its menu and bind the menu to the resulting ContextMenuItems. The other handlers pass
 * mouse wheel scrolling up to the parent, delay tree expansion on load-on-demand, and bind a
 * TextBox's text so field values can be inserted at the caret.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using Telerik.Windows;
using Telerik.Windows.Controls;

namespace CECommonUI
{
    public static class CommonEventHandler
    {
        #region Controls
        public static void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled == false)
            {
                // The inner control is marked as having handled the wheel, and a fresh MouseWheel
                // event is raised on its logical parent so the parent handles the scrolling. The
                // sender must be a Control.
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                eventArg.Source = sender;
                var parent = ((Control)sender).Parent as UIElement;
                parent.RaiseEvent(eventArg);
            }
        }
        public static void GridContextMenu_Opening(object dataContext, RadGridView grid, RadContextMenu contextMenu, RadRoutedEventArgs e)
        {
            ObservableObjectWithContext vm = dataContext as ObservableObjectWithContext;
            // The row under the pointer becomes the grid's selection before the menu is composed.
            // A click on empty grid space clears the selection.
            Telerik.Windows.Controls.GridView.GridViewRow clickedRow = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
            if (clickedRow != null)
            {
                grid.SelectedItem = clickedRow.DataContext;
            }
            else
            {
                grid.SelectedItem = null;
            }

            vm.ComposeContextMenu();
            contextMenu.ItemsSource = vm.ContextMenuItems;
        }
        public static void ListBoxContextMenu_Opening(object dataContext, RadListBox listBox, RadContextMenu contextMenu, RadRoutedEventArgs e)
        {
            ObservableObjectWithContext vm = dataContext as ObservableObjectWithContext;
            RadListBoxItem clickedItem = contextMenu.GetClickedElement<RadListBoxItem>();
            // Unlike the grid handlers, this does not change the list box selection.
            vm.ComposeContextMenu();
            contextMenu.ItemsSource = vm.ContextMenuItems;
        }
        /// <summary>
        /// Does the same work as GridContextMenu_Opening, for the Opened event, which passes no
        /// event args.
        /// </summary>
        public static void GridContextMenu_Opened(object dataContext, RadGridView grid, RadContextMenu contextMenu)
        {

            ObservableObjectWithContext vm = dataContext as ObservableObjectWithContext;
            Telerik.Windows.Controls.GridView.GridViewRow clickedRow = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
            if (clickedRow != null)
            {
                grid.SelectedItem = clickedRow.DataContext;
            }
            else
            {
                grid.SelectedItem = null;
            }

            vm.ComposeContextMenu();
            contextMenu.ItemsSource = vm.ContextMenuItems;

        }
        public static void FieldGridContextMenu_Opening(object dataContext, RadGridView grid, RadContextMenu contextMenu, RadRoutedEventArgs e)
        {
            BaseFieldMappingsViewModel vm = dataContext as BaseFieldMappingsViewModel;
            Telerik.Windows.Controls.GridView.GridViewRow clickedRow = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
            Telerik.Windows.Controls.GridView.GridViewCell clickedCell = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewCell>();
            if (clickedRow != null && clickedCell != null)
            {
                // A cell in edit mode means the menu targets the text box inside it; otherwise it
                // targets the whole data row.
                if (clickedCell.IsInEditMode)
                {
                    vm.SelectedInputFieldType = BaseFieldMappingsViewModel.InputFieldType.TextBox;
                }
                else
                {
                    vm.SelectedInputFieldType = BaseFieldMappingsViewModel.InputFieldType.DataRow;
                }
                grid.SelectedItem = clickedRow.DataContext;
                vm.ComposeContextMenu();

                contextMenu.ItemsSource = vm.ContextMenuItems;
            }
            else
            {
                // A click outside a data cell clears the selection and marks the event handled, so
                // no field menu is built.
                grid.SelectedItem = null;
                e.Handled = true;
            }
        }
        public static void TreeContextMenu_Opened(object dataContext, RadTreeView tree, RadContextMenu contextMenu)
        {
            RadTreeViewItem clickedItem = contextMenu.GetClickedElement<RadTreeViewItem>();
            if (clickedItem != null)
            {
                // The view model comes from the clicked tree item, not from the dataContext
                // argument, so each node composes its own tree menu.
                ObservableObjectWithContext vm = clickedItem.DataContext as ObservableObjectWithContext;
                if (vm != null)
                {

                    if (clickedItem != null)
                    {
                        tree.SelectedItem = clickedItem.DataContext;
                    }
                    else
                    {
                        tree.SelectedItem = null;
                    }

                    vm.ComposeContextMenuTree();
                    // An empty item list sets ItemsSource to null rather than to an empty
                    // collection.
                    if (vm.ContextMenuItems.Count > 0)
                    {
                        contextMenu.ItemsSource = vm.ContextMenuItems;
                    }
                    else
                    {
                        contextMenu.ItemsSource = null;
                    }
                }
            }
        }
        public static void TreeContextMenu_Opening(object dataContext, RadTreeView tree, RadContextMenu contextMenu, RadRoutedEventArgs e)
        {
            RadTreeViewItem clickedItem = contextMenu.GetClickedElement<RadTreeViewItem>();

            if (clickedItem != null)
            {

                ObservableObjectWithContext vm = clickedItem.DataContext as ObservableObjectWithContext;
                if (vm != null)
                {

                    if (clickedItem != null)
                    {
                        tree.SelectedItem = clickedItem.DataContext;
                    }
                    else
                    {
                        tree.SelectedItem = null;
                    }

                    vm.ComposeContextMenuTree();
                    contextMenu.ItemsSource = null;
                    if (vm.ContextMenuItems.Count > 0)
                    {
                        contextMenu.ItemsSource = vm.ContextMenuItems;
                    }
                    else
                    {
                        contextMenu.ItemsSource = null;
                    }

                }

            }
            else{
                // A click outside any tree item marks the opening event handled.
                e.Handled = true;
            }

        }

        public static void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem itemContainer = e.OriginalSource as RadTreeViewItem;

            // View model items are expanded 200 ms later through a one-shot timer, which stops
            // itself on its first tick. Other items have load-on-demand turned off.
            if (itemContainer.Item is TreeViewItemViewModel)
            {
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(200);
                timer.Tick += (_, __) =>
                {
                    timer.Stop();
                    itemContainer.IsExpanded = true;
                };
                timer.Start();
            }
            else
            {
                itemContainer.IsLoadOnDemandEnabled = false;
            }
        }

        #endregion
        #region Bind
        #region Fields and Textboxes
        public static void TextBox_PreviewMouseRightButtonDown(object sender, object dataContext)
        {
            // Reflection finds the property named by the Text binding's path directly on the
            // dataContext's type. The path must be a plain property name on that type.
            var b = (sender as TextBox).GetBindingExpression(TextBox.TextProperty);
            PropertyInfo pi = dataContext.GetType().GetProperty(b.ParentBinding.Path.Path);
            // Copies the current text into the source before the menu is built. The saved property
            // and caret index tell a later field insert where to place its value.
            pi.SetValue(dataContext, (sender as TextBox).Text);
            (dataContext as IFieldValueInsert).LastPropertyInfo = pi;
            (dataContext as IFieldValueInsert).LastCaretIndex = (sender as TextBox).CaretIndex;
            (dataContext as IContextMenu).ComposeContextMenu();
        }

        public static void TextEditorStyleFieldValue_Loaded(object sender, object dataContext, string propertyPath)
        {
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                Binding binding = new Binding();
                // Default for TextBox.Text updates the source when the box loses focus. Senders
                // that are not a TextBox are ignored.
                binding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                binding.Path = new System.Windows.PropertyPath(propertyPath);
                binding.Source = dataContext;
                BindingOperations.SetBinding(tb, TextBox.TextProperty, binding);
            }
        }

        #endregion
        #endregion
    }
}
