/*
 * Design node for a form item bound to a ValidationField. Its name, read-only flag and type come
 * from the field, while the label text lives on the form item.
 */
using System.ComponentModel.DataAnnotations;
using CEActValidation;
using CEActValidation.Settings;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignField : DesignBaseItem
{
    public DesignField(ValidationField field, ValidationFormBaseItem? item, TreeViewItemViewModel? parent): base(item, parent)
    {
        Field = field;
        ObjectType = "Field";
    }

    private ValidationFormField Item => BaseItem as ValidationFormField;

    [Display(AutoGenerateField = false)]
    public override string Name
    {
        get => Field.Name;
        // The name always follows Field.Name, so assignments are ignored.
        set { }
    }

    [Display(Name = "Name", Order = 2, GroupName = "General")]
    public string FieldName => Field.Name;

    [Display(Name = "Read only", Order = 3, GroupName = "Appearance")]
    public virtual bool IsReadOnly
    {
        get => Field.IsReadOnly;
        set => Field.IsReadOnly = value;
    }

    [Display(Name = "Type", Order = 0, GroupName = "Appearance")]
    public DesignFieldTypes Type
    {
        get => Field.DesignFieldType!;
        set
        {
            // Changes only on a real difference: the field is updated first, then
            // MainParent.ChangeFieldType receives the node and the new type.
            if (Field is not null && Field.DesignFieldType != value)
            {
                Field.DesignFieldType = value;
                MainParent.ChangeFieldType(this, value);
            }
        }
    }

    [Display(Name = "Text", Order = 4, GroupName = "Label")]
    public string LabelText
    {
        get => Item.LabelText;
        // Surrounding whitespace is trimmed before storing, and null stays null.
        set => Item.LabelText = value?.Trim();
    }

    public override bool HasField(ValidationField field)
    {
        // Case-sensitive comparison of the field name with this node's name.
        return Name.Equals(field.Name);
    }
}
