/*
 * Edits the list of classification fields of one document type shown as a tree node. Each
 * DocumentTypeField in Settings is wrapped in a ClassificationFieldViewModel held in Fields. The
 * add, remove and move commands and CopyField change only Fields, and the CollectionChanged
 * handler applies each change to Settings.DocumentTypeFields so both lists keep the same order.
 * Assigning Settings rebuilds Fields from the settings list. Renaming the document type rewrites
 * the parent path of its child document types.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class ClassificationFieldsViewModel : TreeViewItemViewModel
    {
        private ClassificationFieldViewModel selectedField;
        private DocumentType settings;
        private RadObservableCollection<ClassificationFieldViewModel> fields;
        private DelegateCommand addFieldCommand;
        private DelegateCommand removeFieldCommand;
        private DelegateCommand moveUpFieldCommand;
        private DelegateCommand moveDownFieldCommand;

        public ClassificationFieldsViewModel(DocumentType documentType, TreeViewItemViewModel parent)
        {
            this.Settings = documentType;
            this.Parent = parent;
            RefreshFields();
        }

        /// <summary>
        /// Mirrors one change of Fields into Settings.DocumentTypeFields, using only the first item
        /// of the event. For Add and Move, the field is taken out of the settings list and
        /// reinserted at its new view-model index. For example, moving C up in [A,B,C] gives Fields
        /// [A,C,B] and index 1, so the settings list goes from [A,B,C] to [A,B] and then to
        /// [A,C,B]. Replace throws.
        /// </summary>
        private void Fields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Move:
                    int index = this.Fields.IndexOf((ClassificationFieldViewModel)e.NewItems[0]);
                    this.Settings.DocumentTypeFields.Remove(((ClassificationFieldViewModel)e.NewItems[0]).DocumentTypeField);
                    // Math.Max turns an index of -1, returned when the item is not found in
                    // Fields, into an insert at the front.
                    this.Settings.DocumentTypeFields.Insert(Math.Max(index, 0), ((ClassificationFieldViewModel)e.NewItems[0]).DocumentTypeField);
                    this.OnPropertyChanged("Name");
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.Settings.DocumentTypeFields.Remove((e.OldItems[0] as ClassificationFieldViewModel).DocumentTypeField);
                    this.OnPropertyChanged("Name");
                    break;
                // Reset changes nothing in the settings list, so clearing Fields leaves
                // Settings.DocumentTypeFields as it is.
                case NotifyCollectionChangedAction.Reset:
                    this.OnPropertyChanged("Name");
                    break;
                default:
                    throw new Exception("Unhandled classificationfields observablecollection action: " + e.Action.ToString());
            }
        }

        public DocumentType Settings
        {
            get { return this.settings; }
            set
            {
                this.settings = value;
                RefreshFields();
            }
        }

        public System.Windows.Visibility FieldsVisibility
        {
            get
            {
                // Visible only when Settings or its DocumentTypes is null or has no child types;
                // any child type collapses the field editor.
                return !(this.Settings?.DocumentTypes?.Any() ?? false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public string DocTypeName
        {
            get { return Settings?.Name; }
            // The setter expects Settings and Settings.DocumentTypes to be non-null. Each direct
            // child gets "ParentPath > Name", or just Name when the parent path is blank; for
            // example "Invoices" and "Credit" give "Invoices > Credit".
            set { Settings.Name = value; Settings.DocumentTypes.ForEach(p => p.ParentPath = !string.IsNullOrWhiteSpace(Settings.ParentPath) ? Settings.ParentPath + " > " + Settings.Name : Settings.Name );  OnPropertyChanged("DocTypeName"); }
        }

        public string DocTypeDisplayName
        {
            get { return Settings?.DisplayName; }
            // Uses the same path rule as DocTypeName, applied to the display names and
            // ParentPathDisplay.
            set { Settings.DisplayName = value; Settings.DocumentTypes.ForEach(p => p.ParentPathDisplay = !string.IsNullOrWhiteSpace(Settings.ParentPathDisplay) ? Settings.ParentPathDisplay + " > " + Settings.DisplayName : Settings.DisplayName); OnPropertyChanged("DocTypeDisplayName"); }
        }

        public RadObservableCollection<ClassificationFieldViewModel> Fields
        {
            get 
            {
                // Created on first use so that the handler is attached exactly once, before any
                // field is added.
                if (this.fields == null)
                {
                    this.fields = new RadObservableCollection<ClassificationFieldViewModel>();
                    this.fields.CollectionChanged += Fields_CollectionChanged;
                }
                return this.fields; 
            }
        }

        public ClassificationFieldViewModel SelectedField
        {
            get { return this.selectedField; }
            // The remove and move commands can run only while a field is selected, so their
            // CanExecute is re-queried on each change of selection.
            set { if (this.selectedField != value) { this.selectedField = value; OnPropertyChanged("SelectedField"); this.RemoveFieldCommand.InvalidateCanExecute(); MoveDownFieldCommand.InvalidateCanExecute(); MoveUpFieldCommand.InvalidateCanExecute(); } }
        }

        public string SelectedFieldFixedValue
        {
            get { return this.selectedField?.FixedValue; }
            set { if (this.selectedField != null && this.selectedField.FixedValue != value) { this.selectedField.FixedValue = value; OnPropertyChanged("SelectedFieldFixedValue"); } }
        }

        public string SelectedFieldDefaultValue
        {
            get { return this.selectedField?.DefaultValue; }
            set { if (this.selectedField != null && this.selectedField.DefaultValue != value) { this.selectedField.DefaultValue = value; OnPropertyChanged("SelectedFieldDefaultValue"); } }
        }

        public DelegateCommand AddFieldCommand
        {
            get { return this.addFieldCommand ?? (this.addFieldCommand = new DelegateCommand(p => this.AddField(), p => true)); }
        }

        public DelegateCommand RemoveFieldCommand
        {
            get { return this.removeFieldCommand ?? (this.removeFieldCommand = new DelegateCommand(p => this.RemoveField(), p => this.SelectedField != null)); }
        }

        public DelegateCommand MoveUpFieldCommand
        {
            // The command parameter is the row's field when the button sits inside the list; if it
            // is null, the selected field is moved.
            get { return this.moveUpFieldCommand ?? (this.moveUpFieldCommand = new DelegateCommand(p => this.MoveUpField(p as ClassificationFieldViewModel), p => this.SelectedField != null)); }
        }

        public DelegateCommand MoveDownFieldCommand
        {
            get { return this.moveDownFieldCommand ?? (this.moveDownFieldCommand = new DelegateCommand(p => this.MoveDownField(p as ClassificationFieldViewModel), p => this.SelectedField != null)); }
        }

        protected internal void AddField()
        {
            DocumentTypeField dtf;
            int count = 1;
            string text = "<New Field " + count + ">";

            dtf = new DocumentTypeField(new VeltaRio.Settings.ExtractionField(), new CEActValidation.Settings.ValidationField());
            dtf.Name = text;

            // Tries "<New Field 1>", then 1 again, then 2, 3 and so on, so the first free number
            // is used.
            while (this.Fields.Any(p => p.Name.Equals(dtf.Name)))
            {
                dtf.Name = "<New Field " + count++ + ">";
            }

            // Adding to fields runs the handler's Add branch, which places the new
            // DocumentTypeField at the end of the settings list.
            this.fields.Add(new ClassificationFieldViewModel(dtf, this.Settings.DocumentTypeFields, this));
            MessageHandler.SendMessage(Resources.Message_Account_Added);
        }

        protected internal void CopyField()
        {
            if (this.SelectedField != null)
            {
                DocumentTypeField dtf;
                int count = 1;
                Guid id;
                string text = "";

                dtf = ObjectCopier.Clone(this.SelectedField.DocumentTypeField);

                text = dtf.Name;

                // While the name is taken, it is replaced by the original name with " - Copy1", "
                // - Copy2" and so on; for example "Total" becomes "Total - Copy1".
                while (this.Fields.Any(p => p.Name.Equals(dtf.Name)))
                {
                    dtf.Name = text + " - Copy" + count++;
                }

                // One new Guid goes to both halves, so the copy's extraction and validation ids
                // match each other but not the original's.
                id = Guid.NewGuid();
                dtf.ExtractionField.Id = id;
                dtf.ValidationField.Id = id;
                this.fields.Add(new ClassificationFieldViewModel(dtf, this.Settings.DocumentTypeFields, this));
                MessageHandler.SendMessage(Resources.Message_Account_Added);
            }
        }

        protected internal void RemoveField()
        {
            if (this.SelectedField != null)
            {
                MessageHandler.SendMessage("Field removed: " + this.SelectedField.Name);
                // Removing from fields runs the Remove branch of the handler, which also drops the
                // field from Settings.DocumentTypeFields.
                this.fields.Remove(this.SelectedField);
            }

            this.OnPropertyChanged("Fields");
        }

        private void MoveUpField(ClassificationFieldViewModel p)
        {
            // If button within list, use that input, else use selected item.
            ClassificationFieldViewModel field = p ?? this.SelectedField;
            int index = this.Fields.IndexOf(field);
            // An index of 0 (first field) or -1 (not found) leaves the order unchanged.
            if (index > 0)
            {
                this.Fields.Move(index, index - 1);
            } 
        }

        private void MoveDownField(ClassificationFieldViewModel p)
        {
            // If button within list, use that input, else use selected item.
            ClassificationFieldViewModel field = p ?? this.SelectedField;
            int index = this.Fields.IndexOf(field);
            // Excludes -1 (not found) and the last position, so Move always gets a valid target.
            if (index >= 0 && index < this.Fields.Count - 1)
            {
                this.Fields.Move(index, index + 1);
            } 
        }

        private void RefreshFields()
        {
            // With no settings there is nothing to list; the constructor's own call also returns
            // here when documentType is null.
            if (this.settings == null)
            {
                return;
            }

            OnPropertyChanged("DocTypeName");
            OnPropertyChanged("DocTypeDisplayName");
            OnPropertyChanged("FieldsVisibility");
            // While notifications are suspended, the Clear and Add calls do not reach the
            // handler's Add branch. Otherwise that branch would remove and insert entries in
            // Settings.DocumentTypeFields while the loop below enumerates that same list.
            this.Fields.SuspendNotifications();
            this.fields.Clear();
            foreach (var item in Settings.DocumentTypeFields)
            {
                this.fields.Add(new ClassificationFieldViewModel(item, this.Settings.DocumentTypeFields, this));
            }
            this.fields.ResumeNotifications();
        }
    }
}
