/*
 * Code-behind for a Telerik dialog that edits a tree of design items through a
 * ValidationEditorDialogViewModel set as its DataContext. The constructor hooks a drag-over filter
 * on the tree and a DataContext-change hook that calls PreviewSave on each newly assigned view
 * model. The drag filter checks item type and drop position on every hover to decide whether a
 * move is allowed. Property grid events swap in editor templates from the window's resources and
 * expand every definition on load. Button, double-click and context menu handlers forward to the
 * view model or to a shared handler.
 */
using Telerik.Windows.Controls;
using System.Windows;
using SolveRia.ViewModels;
using System.Windows.Controls;
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Controls.TreeView;
using SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;
using Telerik.Windows.Controls.GridView;
using System.ComponentModel;
using System.Data;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Design;
using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class ValidationEditorDialog : RadWindow
    {
        public ValidationEditorDialog()
        {
            InitializeComponent();
            // The final true registers the handler for events already marked handled too, so this
            // filter still runs after the tree view's own drag logic has processed the event.
            DragDropManager.AddDragOverHandler(this.TreeView, new Telerik.Windows.DragDrop.DragEventHandler(this.OnDragOverTree), true);
            this.DataContextChanged += ValidationEditorDialog_DataContextChanged;
        }
        /// <summary>
        /// Runs each time DataContext is replaced, so PreviewSave is called on whichever view model
        /// is assigned.
        /// </summary>
        private void ValidationEditorDialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as ValidationEditorDialogViewModel).PreviewSave();
        }
        /// <summary>
        /// Decides on every hover whether the dragged item may move to the current spot. It starts
        /// by disallowing the drop and returns at the first failed rule; only if every rule passes
        /// is DropAction set to Move. Example: an expander dragged Before an item whose parent is a
        /// tab item passes the expander rule, skips the Inside-only container rule and is allowed.
        /// </summary>
        private void OnDragOverTree(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            TreeViewDragDropOptions data =
                   DragDropPayloadManager.GetDataFromObject(e.Data, TreeViewDragDropOptions.Key) as
                       TreeViewDragDropOptions;
            // No payload, or no tree item under the pointer, means rejection; the drag visual is
            // updated only when a payload exists.
            if (data == null || data.DropTargetItem == null)
            {
                if (data != null)
                {
                    data.DropAction = DropAction.None; // Disallow drop

                    TreeViewDragVisual visual = data.DragVisual as TreeViewDragVisual;
                    if (visual != null)
                    {
                        visual.IsDropPossible = false;
                        visual.DropActionText = "Item cannot be dropped here";
                    }
                }
                return;
            }

            // Only the first dragged item is checked, so a multi-item drag is judged by that item
            // alone.
            Object designBaseItem = (data.DraggedItems as IEnumerable<Object>).First();
            TreeViewDragVisual treeViewDragVisual = data.DragVisual as TreeViewDragVisual;

            // Reset to disallowed before the checks, so every early return leaves the drop
            // rejected.
            data.DropAction = DropAction.None; // Disallow drop
            if (treeViewDragVisual != null) treeViewDragVisual.IsDropPossible = false;

            // Dropping an item onto itself is rejected. A missing drag visual also rejects, which
            // guarantees the visual is non-null where IsDropPossible is set to true at the end.
            if (data.DropTargetItem.Item == designBaseItem ||
                designBaseItem == null ||
                treeViewDragVisual == null)
            {
                if (treeViewDragVisual != null)
                {
                    treeViewDragVisual.DropActionText = "Item cannot be dropped here";
                }
                return;
            }

            // Tab items may only go inside the root view model node; Before and After drops are
            // refused for them.
            if (designBaseItem is DesignTabItem)
            {
                if (data.DropPosition != DropPosition.Inside ||
                    !(data.DropTargetItem.Item is ValidationEditorDialogViewModel))
                {
                    if (treeViewDragVisual != null)
                    {
                        treeViewDragVisual.DropActionText = "Item cannot be dropped here";
                    }
                    return;
                }
            }

            // Expanders may sit beside items whose parent is a tab item, or directly inside a tab
            // item, which keeps them one level below tabs.
            if (designBaseItem is DesignExpander)
            {
                switch (data.DropPosition)
                {
                    case DropPosition.After:
                    case DropPosition.Before:
                        if (!((data.DropTargetItem.Item as DesignBaseItem).Parent is DesignTabItem))
                        {
                            if (treeViewDragVisual != null)
                            {
                                treeViewDragVisual.DropActionText = "Item cannot be dropped here";
                            }

                            return;
                        }
                        break;
                    case DropPosition.Inside:
                        if (!(data.DropTargetItem.Item is DesignTabItem))
                        {
                            if (treeViewDragVisual != null)
                            {
                                treeViewDragVisual.DropActionText = "Item cannot be dropped here";
                            }
                            return;
                        }
                        break;
                }
            }

            // Whatever the dragged type, an Inside drop also needs a DesignContainer as target, so
            // an item that passed the rules above still fails here if the target isn't one.
            if (data.DropPosition == DropPosition.Inside)
            {
                if (!(data.DropTargetItem.Item is DesignContainer))
                {
                    if (treeViewDragVisual != null)
                    {
                        treeViewDragVisual.DropActionText = "Item cannot be dropped here";
                    }
                    return;
                }
            }
            data.DropAction = DropAction.Move; // Allow drop

            treeViewDragVisual.IsDropPossible = true;
            // Refreshes the drag cue so it reflects the new IsDropPossible and DropAction values.
            data.UpdateDragVisual();
        }
        private void btnCancel_Click(Object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close so the caller sees the dialog as cancelled.
            DialogResult = false;
            Close();
        }
        /// <summary>
        /// Passes the window itself to the view model, which performs the save; this handler
        /// neither sets DialogResult nor closes.
        /// </summary>
        private void btnSave_Click(Object sender, RoutedEventArgs e)
        {
            (DataContext as ValidationEditorDialogViewModel).Save(this);
        }
        /// <summary>
        /// Builds the menu items fresh on each opening and then binds them; ComposeContextMenu must
        /// run first or the menu shows the previous list.
        /// </summary>
        private void gridContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            ObservableObjectWithContext viewModel = DataContext as ObservableObjectWithContext;
            viewModel.ComposeContextMenu();
            (sender as RadContextMenu).ItemsSource = viewModel.ContextMenuItems;
        }
        /// <summary>
        /// Called once per generated property. The display name is compared exactly and
        /// case-sensitively against six names, each check independent, and a match gets an editor
        /// template from this window's resources. Any other property keeps its default editor.
        /// </summary>
        private void RadPropertyGrid_AutoGeneratingPropertyDefinition(object sender, AutoGeneratingPropertyDefinitionEventArgs e)
        {
            if (e.PropertyDefinition.DisplayName.Equals("Field"))
            {
                var dataTemplate = (DataTemplate)this.Resources["TemplateComboBoxTemplate"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }

            if (e.PropertyDefinition.DisplayName.Equals("Source"))
            {
                //you cannot edit the Source of a lookup, so we want to show just a simple display of said lookup.
                var dataTemplate = (DataTemplate)this.Resources["TemplateComboBoxLookupObjects"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }

            if (e.PropertyDefinition.DisplayName.Equals("Icon"))
            {
                var dataTemplate = (DataTemplate)this.Resources["TemplateComboBoxButtonIcons"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }

            if (e.PropertyDefinition.DisplayName.Equals("Mapping"))
            {
                //you cannot edit the Lookup Mapping, so we want to show just a simple display of said mapping.
                var dataTemplate = (DataTemplate)this.Resources["TemplateLookupFieldMapping"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }

            if (e.PropertyDefinition.DisplayName.Equals("Visibility"))
            {
                //show the visibility for this lookup item.
                var dataTemplate = (DataTemplate)this.Resources["TemplateLookupFieldVisibility"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }

            if (e.PropertyDefinition.DisplayName.Equals("Fields"))
            {
                var dataTemplate = (DataTemplate)this.Resources["TemplateTableFieldCollection"];
                e.PropertyDefinition.EditorTemplate = dataTemplate;
            }
        }
        /// <summary>
        /// Finds the button named groupButton in the grid's visual tree and checks it, then expands
        /// every property definition.
        /// </summary>
        private void RadPropertyGrid_Loaded(object sender, RoutedEventArgs e)
        {
            RadPropertyGrid pgCategorized = sender as RadPropertyGrid;

            RadRadioButton radioButton = pgCategorized.ChildrenOfType<RadRadioButton>().Where(b => b.Name.Equals("groupButton")).FirstOrDefault();
            radioButton.IsChecked = true;

            // Notifications are suspended while expanding so change notifications are batched
            // until resume instead of firing once per definition.
            pgCategorized.PropertyDefinitions.SuspendNotifications();
            foreach (var item in pgCategorized.PropertyDefinitions)
            {
                item.IsExpanded = true;
            }
            pgCategorized.PropertyDefinitions.ResumeNotifications();
        }
        /// <summary>
        /// Walks up the visual tree from the parent of the clicked element to the nearest
        /// RadTreeViewItem, then selects and focuses it, so a right-click targets that item. A
        /// click outside any item leaves the selection unchanged.
        /// </summary>
        private void xTreeView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = new RadTreeViewItem();
            UIElement container = VisualTreeHelper.GetParent(e.OriginalSource as UIElement) as UIElement;
            while (container != null && !(container is RadTreeViewItem))
            {
                container = VisualTreeHelper.GetParent(container) as UIElement;
            }
            item = container as RadTreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
                item.Focus();
            }
        }
        /// <summary>
        /// The tree menu is shown only when the click lands on an item bound to a DesignBaseItem;
        /// otherwise marking the event handled keeps the menu from opening.
        /// </summary>
        private void radContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            RadContextMenu radContextMenu = sender as RadContextMenu;
            RadTreeViewItem radTreeViewItem = radContextMenu.GetClickedElement<RadTreeViewItem>();
            RadTreeView radTreeView = radContextMenu.UIElement as RadTreeView;
            if (radTreeViewItem != null && radTreeViewItem.DataContext is DesignBaseItem)
            {
                CommonEventHandler.TreeContextMenu_Opening(DataContext, radTreeView, radContextMenu, e);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A double-click calls AddField on the view model with no argument, so the clicked element
        /// itself is not passed along.
        /// </summary>
        private void AvailableActivities_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as ValidationEditorDialogViewModel).AddField();
        }
    }
}
