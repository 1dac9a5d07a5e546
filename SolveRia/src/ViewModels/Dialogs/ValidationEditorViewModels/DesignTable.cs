/*
 * Design-tree table of the validation form: its name is kept unique among the editor's elements,
 * its column list is shown as text and edited in a modal dialog, and it counts as holding a field
 * when a column has that name.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using CEActValidation;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;

/// <summary>
/// A table of the form; its columns (Fields) are edited in the table field dialog.
/// </summary>
public class DesignTable : DesignBaseItem
{
    private DelegateCommand editFieldsCommand;

    public DesignTable(ValidationFormTable item, TreeViewItemViewModel parent) : base(item, parent)
    {
        ObjectType = "Table";
    }

    private ValidationFormTable Item => BaseItem as ValidationFormTable;

    /// <summary>
    /// A name taken by another element, ignoring case, is dropped.
    /// </summary>
    [Display(Name = "Name", Order = 2, GroupName = "General")]
    public override string Name
    {
        get => Item.Name;
        set
        {
            // Case-insensitive check: with an element named "Amount", setting "amount" leaves the
            // name unchanged without any message.
            if (!MainParent.AllElements.Any(p => string.Equals(p.Name, value, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                Item.Name = value;
            }
        }
    }

    [Display(Name = "Fields", Order = 3, GroupName = "Table")]
    public string Fields => string.Join("; ", Item.Fields.Select(p => p.Name));

    [Display(AutoGenerateField = false)]
    public DelegateCommand EditFieldsCommand => editFieldsCommand ??= new DelegateCommand(p =>
    {
        // The dialog only offers fields that no table on the form shows yet.
        var dlg = new DesignTableFieldCollectionDialog
        {
            DataContext = new DesignTableFieldCollectionDialogViewModel(Item, MainParent.CurrentFieldsNoTable),
            Owner = Application.Current.Windows[0]
        };
        dlg.ShowDialog();
        // Runs after the modal dialog closes, so the summary shows the edited columns.
        OnPropertyChanged(nameof(Fields));
    });

    public override bool HasField(CEActValidation.Settings.ValidationField field)
    {
        return Item.Fields.Any(p => p.Name.Equals(field.Name));
    }
}
