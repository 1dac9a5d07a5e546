/*
 * Designer node for a checkbox field. The constructor tags the wrapped ValidationField as a
 * CheckBox, and Text and HorizontalAlignment read and write the ValidationFormCheckbox held as the
 * base item. The form item argument may be left out.
 */
using CECommonUI;

using CEActValidation.Settings;
using System.ComponentModel.DataAnnotations;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignCheckbox : DesignField
{
    public DesignCheckbox(ValidationField field, TreeViewItemViewModel parent, CEActValidation.ValidationFormCheckbox item = null) : base(field, item, parent)
    {
        // The type is set on every construction, replacing whatever DesignFieldType the passed
        // field held.
        Field.DesignFieldType = DesignFieldTypes.CheckBox;
    }

    private CEActValidation.ValidationFormCheckbox Item
    {
        get
        {
            // Returns null when BaseItem is not a ValidationFormCheckbox.
            return BaseItem as CEActValidation.ValidationFormCheckbox;
        }
    }

    [Display(Name = "Text", Order = 1, GroupName = "Appearance")]
    public string Text
    {
        get
        {
            return Item.Text;
        }
        set
        {
            Item.Text = value;
        }
    }

    [Display(Name = "Horizontal Alignment", Order = 1, GroupName = "Appearance")]
    public CEActValidation.DesignFieldHorizontalAlignment HorizontalAlignment
    {
        get
        {
            return Item.HorizontalAlignment;
        }
        set
        {
            Item.HorizontalAlignment = value;
            OnPropertyChanged("HorizontalAlignment");
        }
    }
}
