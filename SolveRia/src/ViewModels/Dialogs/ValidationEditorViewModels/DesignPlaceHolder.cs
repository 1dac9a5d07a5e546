using System.ComponentModel.DataAnnotations;
using CEActValidation;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

/// <summary>
/// An empty place of the form; like labels it has no name.
/// </summary>
public class DesignPlaceHolder : DesignBaseItem
{
    public DesignPlaceHolder(ValidationFormPlaceHolder item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Placeholder";
    }

    [Display(AutoGenerateField = false)]
    public override string TreeDisplayValue => ObjectType;

    [Display(AutoGenerateField = false)]
    public override string Name
    {
        get => "";
        set { }
    }
}
