/*
 * Design node for a static text label whose properties map directly onto a ValidationFormLabel,
 * with no name and no field.
 */
using System.ComponentModel.DataAnnotations;
using CEActValidation;
using CEActValidation.Settings;
using CECommon;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignLabel : DesignBaseItem
{
    public DesignLabel(ValidationFormLabel item, TreeViewItemViewModel? parent): base(item, parent)
    {
        ObjectType = "Label";
    }

    private ValidationFormLabel Item => BaseItem as ValidationFormLabel;

    [Display(AutoGenerateField = false)]
    public override string TreeDisplayValue => ObjectType + ": " + Text;

    [Display(Name = "Text", Order = 1, GroupName = "Appearance")]
    public virtual string Text
    {
        get => Item!.Text;
        set => Item!.Text = value;
    }

    [Display(Name = "Horizontal Alignment", Order = 1, GroupName = "Appearance")]
    public virtual DesignFieldHorizontalAlignment HorizontalAlignment
    {
        get => Item!.HorizontalAlignment;
        set
        {
            Item!.HorizontalAlignment = value;
            // Raises the notification so bound views refresh after the model is updated.
            OnPropertyChanged(nameof(HorizontalAlignment));
        }
    }

    [Display(AutoGenerateField = false)]
    public override string Name
    {
        // Always empty and hidden. Blank names are skipped by AddGroup's duplicate check, and an
        // empty name never equals a generated button name.
        get => "";
        set { }
    }
}
