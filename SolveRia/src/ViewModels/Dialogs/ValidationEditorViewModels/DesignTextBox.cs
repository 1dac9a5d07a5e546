using CEActValidation;
using CEActValidation.Settings;
using CECommonUI;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

public class DesignTextBox : DesignField
{
    /// <summary>
    /// Marks the shared field as a text box, overwriting any earlier design type on that field.
    /// </summary>
    public DesignTextBox(ValidationField field, TreeViewItemViewModel parent, ValidationFormTextBox item = null) : base(field, item, parent)
    {
        Field.DesignFieldType = DesignFieldTypes.TextBox;
    }
}
