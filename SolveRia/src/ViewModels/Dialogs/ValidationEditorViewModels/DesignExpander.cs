/*
 * Shows an expander group as a container node and exposes its header, expanded state and name in
 * the property grid. Children are loaded from the stored items before the change handler is
 * attached.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CEActValidation.Settings;
using CECommonUI;
using SolveRia.Properties;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignExpander : DesignContainer
{
    public DesignExpander(CEActValidation.ValidationFormExpander item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Expander Group";

        foreach (CEActValidation.ValidationFormBaseItem tmpItem in item.Items)
        {
            // Unlike DesignCombine, this finds the field list through parent.Parent cast to
            // ValidationEditorDialogViewModel. First throws if no field has the item's name.
            var designItem = LoadItem(tmpItem is CEActValidation.ValidationFormField ?
                (parent.Parent as ValidationEditorDialogViewModel)!.CurrentFieldsAll.First(p => p.Name.Equals(tmpItem.Name)) : null, tmpItem);
            if (designItem != null) AddItem(designItem);
        }

        Children.CollectionChanged += Children_CollectionChanged;
    }

    private CEActValidation.ValidationFormExpander Item => BaseItem as CEActValidation.ValidationFormExpander;

    [Display(Name = "Header", Order = 1, GroupName = "Appearance")]
    public string Header
    {
        get => Item!.Header;
        set => Item!.Header = value;
    }

    public override string Name
    {
        get => Item.Name;
        set
        {
            // A name already used by any element, ignoring case, is silently dropped, and so is
            // the group's own current name.
            if (!MainParent.AllElements.Any(p => string.Equals(p.Name, value, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                Item.Name = value;

            }
        }
    }

    [Display(Name = "Expanded", Order = 2, GroupName = "Appearance")]
    public bool IsExpanderExpanded
    {
        get => Item.IsExpanded;
        set => Item.IsExpanded = value;
    }
}
