/*
 * Design-tree item for a lookup button of the validation form: Name and Text read and write the
 * form item, the tree shows "Lookup button: " plus the text, and the lookup source is shown
 * read-only.
 */
using System.ComponentModel.DataAnnotations;
using CEActValidation;
using CECommon;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

/// <summary>
/// A button that looks records up; what it looks up is shown, not edited.
/// </summary>
public class DesignLookupButton : DesignBaseItem
{
    public DesignLookupButton(ValidationFormLookupButton item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Lookup button";
    }

    private ValidationFormLookupButton Item => BaseItem as ValidationFormLookupButton;

    [Display(AutoGenerateField = false)]
    public override string TreeDisplayValue => ObjectType + ": " + Text;

    [Display(AutoGenerateField = false)]
    public override string Name
    {
        // A missing name reads as an empty string.
        get => Item.Name ?? "";
        set => Item.Name = value;
    }

    [Display(Name = "Text", Order = 1, GroupName = "Appearance")]
    public string Text
    {
        get => Item.Text;
        set
        {
            Item.Text = value;
            OnPropertyChanged(nameof(Text));
        }
    }

    [Display(Name = "Source", Order = 1, GroupName = "Lookup")]
    public ValidationFormLookupTypes Source => Item.LookupType;
}
