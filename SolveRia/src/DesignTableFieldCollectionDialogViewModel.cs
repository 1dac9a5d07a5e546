/*
 * Edits which form fields a table shows by keeping two lists in step: the table's own field list
 * and an observable list the view binds to. The context menu is rebuilt when requested. It offers
 * only fields not yet in this table and enables removal only while a field is selected. RunContext
 * then applies the chosen command to both lists.
 */
using CECommonUI;
using CEActValidation;
using CEActValidation.Settings;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// The columns of a form table: fields are added from those of the form that no table shows
    /// and removed through the context menu; edits go straight into the table.
    /// </summary>
    public class DesignTableFieldCollectionDialogViewModel : ObservableObjectWithContext
    {
        private readonly ValidationFormTable table;
        private readonly List<ValidationField> availableFields;

        public DesignTableFieldCollectionDialogViewModel(ValidationFormTable table, List<ValidationField> availableFields)
        {
            this.table = table;
            this.availableFields = availableFields;
            // The table's fields are copied once here, and later changes go through RunContext so
            // both lists stay equal.
            Fields.AddRange(table.Fields);
        }

        public RadObservableCollection<ValidationFormTableField> Fields { get; } = new RadObservableCollection<ValidationFormTableField>();

        public ValidationFormTableField SelectedField { get; set; }

        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            var add = new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, null, true, "/SolveRia;component/Images/a.plus.png");
            // Names are compared with case-sensitive Equals, so a form field "Date" is still
            // offered when the table holds "date".
            foreach (var field in availableFields.Where(p => !table.Fields.Any(f => f.Name.Equals(p.Name))))
            {
                add.SubItems.Add(new ContextMenuItem("ADD" + field.Name, field.Name, RunContextCommand, true));
            }
            ContextMenuItems.Add(add);
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedField != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        protected override void RunContext(string param)
        {
            if (param == "REMOVE")
            {
                table.Fields.Remove(SelectedField);
                Fields.Remove(SelectedField);
            }
            else if (param.StartsWith("ADD"))
            {
                // The command id carries the name after the three-letter prefix: "ADDAmount" gives
                // a field named and labelled "Amount".
                var field = new ValidationFormTableField { Name = param.Substring(3), DisplayName = param.Substring(3) };
                table.Fields.Add(field);
                Fields.Add(field);
            }
        }
    }
}
