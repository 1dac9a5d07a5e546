/*
 * Presents a combobox form item and its ValidationField in the editor's property grid, reading and
 * writing alignment and content type straight through to the model object.
 */
using System.ComponentModel.DataAnnotations;
using CEActValidation;
using CEActValidation.Settings;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignCombobox : DesignField
{
    public DesignCombobox(ValidationField field, TreeViewItemViewModel parent, ValidationFormCombobox? item = null)
        : base(field, item, parent)
    {
        // Set directly on the field, so the base Type setter and its ChangeFieldType call are not
        // involved.
        Field.DesignFieldType = DesignFieldTypes.Combobox;
    }

    private ValidationFormCombobox Item => BaseItem as ValidationFormCombobox;

    [Display(Name = "Alignment", Order = 3, GroupName = "Appearance")]
    public DesignFieldHorizontalContentAlignment ContentAlignment
    {
        get => Item!.HorizontalContentAlignment;
        set => Item!.HorizontalContentAlignment = value;
    }

    [Display(AutoGenerateField = false)]
    public override bool IsReadOnly
    {
        get => Field.IsReadOnly;
        set => Field.IsReadOnly = value;
    }

    [Display(Name = "Content type", Order = 1, GroupName = "Content")]
    public ComboboxContentTypes ContentType
    {
        get => Item.ContentType;
        set => Item.ContentType = value;
    }
}
