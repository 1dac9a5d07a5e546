/*
 * Design-tree tab of the validation form: building it turns each stored form item into a design
 * item, and Header edits update both the tab and its tree label.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CEActValidation;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

/// <summary>
/// A tab of the form; tabs sit directly under the editor's root.
/// </summary>
public class DesignTabItem : DesignContainer
{
    public DesignTabItem(ValidationFormTabItem item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Tab";

        foreach (ValidationFormBaseItem tmpItem in item.Items)
        {
            // Form fields are matched by exact name to the editor's CurrentFieldsAll, so the
            // parent must be the editor and First throws when a stored field has no match; other
            // items get null.
            var designItem = LoadItem(tmpItem is ValidationFormField ?
                (parent as ValidationEditorDialogViewModel)!.CurrentFieldsAll.First(p => p.Name.Equals(tmpItem.Name)) : null, tmpItem);
            if (designItem != null) AddItem(designItem);
        }

        // Subscribed after loading, so the items added above do not reach the handler.
        Children.CollectionChanged += Children_CollectionChanged;
    }

    private ValidationFormTabItem Item => BaseItem as ValidationFormTabItem;

    [Display(Name = "Header", Order = 1, GroupName = "Appearance")]
    public string Header
    {
        get => Item.Header;
        set
        {
            Item.Header = value;
            OnPropertyChanged(nameof(Header));
            OnPropertyChanged(nameof(TreeDisplayValue));
        }
    }

    [Display(AutoGenerateField = false)]
    public override string TreeDisplayValue => ObjectType + ": " + Header;

    [Display(AutoGenerateField = false)]
    public override string Name
    {
        get => Item.Name ?? "";
        set => Item.Name = value;
    }
}
