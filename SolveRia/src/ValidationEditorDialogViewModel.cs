using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using CEActValidation;
using CEActValidation.Settings;
using SolveRia.ViewModels.Dialogs.ValidationEditorViewModels;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// The validation form editor: the root of the form's tree (its tabs), the profile's batch or
    /// document fields, and the selected item. It edits a copy of the form, which Save puts in the
    /// profile.
    /// </summary>
    public class ValidationEditorDialogViewModel : TreeViewItemViewModel
    {
        private readonly ValidationSettings settings;
        private readonly FieldTypes fieldType;
        private readonly ValidationFormTemplate template;
        private DesignBaseItem selectedTemplateItem;
        private ValidationField selectedAvailableField;

        public ValidationEditorDialogViewModel(ValidationSettings settings, FieldTypes fieldType) : base(null, false, "Form")
        {
            this.settings = settings;
            this.fieldType = fieldType;
            template = ObjectCopier.Clone(fieldType == FieldTypes.Batch ? settings.BatchTemplate : settings.DocumentTemplate);
            CurrentFieldsAll = fieldType == FieldTypes.Batch ? settings.BatchValFields : settings.DocumentValFields;
            foreach (ValidationFormTabItem tab in template.Items.OfType<ValidationFormTabItem>())
            {
                Children.Add(new DesignTabItem(tab, this));
            }
            IsExpanded = true;
        }

        /// <summary>
        /// The tree's only root item: this form.
        /// </summary>
        public IEnumerable<TreeViewItemViewModel> RootItems => new[] { this };

        public List<DesignBaseItem> AllElements { get; } = new List<DesignBaseItem>();

        public List<ValidationField> CurrentFieldsAll { get; }

        /// <summary>
        /// The fields no table of the form shows.
        /// </summary>
        public List<ValidationField> CurrentFieldsNoTable => CurrentFieldsAll.Where(p => template.GetFieldTable(p.Name) == null).ToList();

        /// <summary>
        /// The fields not yet on the form.
        /// </summary>
        public List<ValidationField> AvailableFields => CurrentFieldsAll.Where(p => !Children.OfType<DesignBaseItem>().Any(c => c.HasField(p))).ToList();

        public ValidationField SelectedAvailableField
        {
            get { return selectedAvailableField; }
            set
            {
                selectedAvailableField = value;
                OnPropertyChanged(nameof(SelectedAvailableField));
            }
        }

        /// <summary>
        /// The item selected in the tree; setting it selects it there.
        /// </summary>
        public DesignBaseItem SelectedTemplateItem
        {
            get { return Descendants(this).FirstOrDefault(p => p.IsSelected) ?? selectedTemplateItem; }
            set
            {
                selectedTemplateItem = value;
                foreach (DesignBaseItem item in Descendants(this))
                    item.IsSelected = item == value;
                OnPropertyChanged(nameof(SelectedTemplateItem));
            }
        }

        private static IEnumerable<DesignBaseItem> Descendants(TreeViewItemViewModel item)
        {
            return item.Children.OfType<DesignBaseItem>().SelectMany(p => new[] { p }.Concat(Descendants(p)));
        }

        /// <summary>
        /// Puts the selected available field on the form, in the selected container (the
        /// selected item's container, else the first tab, made when there is none), shown with
        /// the control of its design type.
        /// </summary>
        public void AddField()
        {
            ValidationField field = SelectedAvailableField;
            if (field == null)
                return;
            DesignContainer container = SelectedTemplateItem as DesignContainer ?? SelectedTemplateItem?.Parent as DesignContainer ?? Children.OfType<DesignTabItem>().FirstOrDefault() ?? AddTab();
            container.AddItem(CreateField(field, field.DesignFieldType, container, field.Name));
            OnPropertyChanged(nameof(AvailableFields));
        }

        public void RemoveItem(DesignBaseItem item)
        {
            if (item is DesignTabItem)
            {
                Children.Remove(item);
            }
            else
            {
                (item.Parent as DesignContainer)?.RemoveItem(item);
            }
            AllElements.Remove(item);
            OnPropertyChanged(nameof(AvailableFields));
        }

        /// <summary>
        /// Shows the field with the control of the new type, in the same place and with the same
        /// label.
        /// </summary>
        public void ChangeFieldType(DesignField field, CEActValidation.Settings.DesignFieldTypes type)
        {
            if (field.Parent is not DesignContainer container)
                return;
            int index = container.Children.IndexOf(field);
            container.RemoveItem(field);
            DesignBaseItem newItem = CreateField(field.Field, type, container, field.LabelText);
            container.InsertItem(index, newItem);
            SelectedTemplateItem = newItem;
        }

        /// <summary>
        /// Brings the form in line with the tree.
        /// </summary>
        public void PreviewSave()
        {
            template.Items = Children.OfType<DesignBaseItem>().Select(p => p.GenerateItem()).ToList();
            OnPropertyChanged(nameof(AvailableFields));
        }

        /// <summary>
        /// Puts the edited form in the profile and closes the editor.
        /// </summary>
        public void Save(RadWindow window)
        {
            PreviewSave();
            if (fieldType == FieldTypes.Batch)
                settings.BatchTemplate = template;
            else
                settings.DocumentTemplate = template;
            window.DialogResult = true;
            window.Close();
        }

        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADDFIELD", Properties.Resources.ValidationEditor_AddField, RunContextCommand, SelectedAvailableField != null, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("ADDTAB", Properties.Resources.ValidationEditor_AddTab, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVETAB", Properties.Resources.ValidationEditor_RemoveTab, RunContextCommand, SelectedTemplateItem is DesignTabItem, "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem("DEFAULTLAYOUT", Properties.Resources.ValidationEditor_DefaultLayout, RunContextCommand, true));
        }

        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "ADDFIELD":
                    AddField();
                    break;
                case "ADDTAB":
                    AddTab();
                    break;
                case "REMOVETAB":
                    RemoveItem(SelectedTemplateItem);
                    break;
                case "DEFAULTLAYOUT":
                    DefaultLayout();
                    break;
            }
        }

        private DesignTabItem AddTab()
        {
            var tab = new DesignTabItem(new ValidationFormTabItem { Header = "Tab" + (Children.Count + 1) }, this);
            Children.Add(tab);
            return tab;
        }

        /// <summary>
        /// One tab with every field, each with the control of its design type.
        /// </summary>
        private void DefaultLayout()
        {
            Children.Clear();
            AllElements.Clear();
            DesignTabItem tab = AddTab();
            CurrentFieldsAll.ForEach(p => tab.AddItem(CreateField(p, p.DesignFieldType, tab, p.Name)));
            OnPropertyChanged(nameof(AvailableFields));
        }

        private static DesignBaseItem CreateField(ValidationField field, CEActValidation.Settings.DesignFieldTypes type, DesignContainer container, string label)
        {
            switch (type)
            {
                case CEActValidation.Settings.DesignFieldTypes.CheckBox:
                    return new DesignCheckbox(field, container, new ValidationFormCheckbox { Name = field.Name, LabelText = label });
                case CEActValidation.Settings.DesignFieldTypes.Combobox:
                    return new DesignCombobox(field, container, new ValidationFormCombobox { Name = field.Name, LabelText = label });
                default:
                    return new DesignTextBox(field, container, new ValidationFormTextBox { Name = field.Name, LabelText = label });
            }
        }
    }
}
