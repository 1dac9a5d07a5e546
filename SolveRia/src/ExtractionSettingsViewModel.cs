/*
 * Edits the extraction-field list of one settings profile and runs an extraction test on a single
 * file with it. The Fields collection shows the fields inherited along the parent-profile chain
 * followed by the profile's own fields, and its CollectionChanged handler copies each add, move or
 * remove of an own field into Settings.ExtractionFields. RefreshFields rebuilds that collection
 * from scratch; it runs in the constructor and whenever the parent profile changes. Commands and
 * context-menu entries modify the collection, and the handler keeps the stored settings in step.
 * ProcessTestFile extracts from a cloned copy of the settings plus the inherited fields, so a test
 * run leaves the profile unchanged.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CEImport;
using CEScriptingUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CEScripting;

namespace SolveRia
{
    public class ExtractionSettingsViewModel : SettingsProfileViewModel, IExtractionSettingsViewModel, IScriptViewModel
    {
        /// <summary>
        /// Backing field for SelectedField; the remove and move commands enable themselves only
        /// while it is non-null.
        /// </summary>
        private ExtractionFieldViewModel selectedField;

        /// <summary>
        /// Created lazily by the Fields getter, which is also where the change handler is attached,
        /// so code that uses this field directly must run after Fields has been read at least once.
        /// </summary>
        private RadObservableCollection<IExtractionFieldViewModel> fields;

        /// <summary>
        /// Cached on first read of ParentProfilesList and never rebuilt afterwards.
        /// </summary>
        private List<SettingsProfile> parentProfilesList;

        private DelegateCommand addFieldCommand;

        private DelegateCommand removeFieldCommand;

        private DelegateCommand moveUpFieldCommand;

        private DelegateCommand moveDownFieldCommand;

        private DelegateCommand editScriptCommand;

        public ExtractionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            Name = "Extraction";
            // Reading Fields here creates the collection and attaches its handler before the
            // inherited and own fields are loaded.
            RefreshFields();
        }

        /// <summary>
        /// Mirrors view-model changes into Settings.ExtractionFields, which holds only this
        /// profile's own fields; inherited entries exist only in the view.
        /// </summary>
        private void Fields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Move:
                    // Inherited items have no place in the profile's own list, so for them only
                    // the Name notification is raised.
                    if (((ExtractionFieldViewModel)e.NewItems[0]).IsInherited)
                        goto case NotifyCollectionChangedAction.Reset;
                    int inheritedCount = fields.Count(p => p.IsInherited);
                    // Assumes inherited items come first in Fields. Example: with 3 inherited
                    // items, an own field at view index 5 becomes settings index 2.
                    int newIndex = fields.IndexOf((ExtractionFieldViewModel)e.NewItems[0]) - inheritedCount;
                    Settings.ExtractionFields.Remove(((ExtractionFieldViewModel)e.NewItems[0]).ExtractionField);
                    // Removing the field and inserting it again leaves a single entry at the new
                    // position; Math.Max clamps to 0 when the view index falls among the inherited
                    // items.
                    Settings.ExtractionFields.Insert(Math.Max(newIndex, 0), ((ExtractionFieldViewModel)e.NewItems[0]).ExtractionField);
                    goto case NotifyCollectionChangedAction.Reset;
                // Removing a view model also drops its field from the stored settings, which is
                // how RemoveField and OverrideField update the profile.
                case NotifyCollectionChangedAction.Remove:
                    Settings.ExtractionFields.Remove((e.OldItems[0] as ExtractionFieldViewModel).ExtractionField);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged("Name");
                    break;
                // Replace and any other action not listed raise an exception instead of being
                // silently ignored.
                default:
                    throw new Exception("Unhandled extractionfields observablecollection action: " + e.Action.ToString());
            }
        }

        public ExtractionSettings Settings
        {
            get
            {
                // The base profile is cast, so the profile passed to the constructor has to be an
                // ExtractionSettings.
                return (ExtractionSettings)base.SelectedProfile;
            }
            set
            {
                base.SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        public bool IsRetainExecutedLocators
        {
            get { return Settings.IsRetainExecutedLocators; }
            set { Settings.IsRetainExecutedLocators = value; OnPropertyChanged("IsRetainExecutedLocators"); }
        }

        public RadObservableCollection<IExtractionFieldViewModel> Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = new RadObservableCollection<IExtractionFieldViewModel>();
                    // Attached only once, when the collection is first created; Clear in
                    // RefreshFields leaves the subscription in place.
                    fields.CollectionChanged += Fields_CollectionChanged;
                }
                return fields;
            }
        }

        public ExtractionFieldViewModel SelectedField
        {
            get
            {
                return selectedField;
            }
            set
            {
                if (selectedField != value)
                {
                    selectedField = value;
                    OnPropertyChanged("SelectedField");
                    // Each command's can-execute depends on SelectedField, so it has to be
                    // re-queried after every change.
                    RemoveFieldCommand.InvalidateCanExecute();
                    MoveDownFieldCommand.InvalidateCanExecute();
                    MoveUpFieldCommand.InvalidateCanExecute();
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected; the setter ignores writes in that case and when
        /// the value is unchanged.
        /// </summary>
        public string SelectedFieldFixedValue
        {
            get
            {
                return selectedField?.FixedValue;
            }
            set
            {
                if (selectedField != null && selectedField.FixedValue != value)
                {
                    selectedField.FixedValue = value;
                    OnPropertyChanged("SelectedFieldFixedValue");
                }
            }
        }

        public string SelectedFieldDefaultValue
        {
            get
            {
                return selectedField?.DefaultValue;
            }
            set
            {
                if (selectedField != null && selectedField.DefaultValue != value)
                {
                    selectedField.DefaultValue = value;
                    OnPropertyChanged("SelectedFieldDefaultValue");
                }
            }
        }

        #region Parent and inheritance settings

        public override Visibility UseExistingRecogFilesVisibility => Visibility.Visible;

        public SettingsProfile SelectedParentProfile
        {
            get
            {
                // With no parent set, the "<None>" placeholder is returned, which
                // ParentProfilesList always puts at index 0.
                if (Settings.ParentProfile == null)
                    return ParentProfilesList.First();
                return Settings.ParentProfile as SettingsProfile;
            }
            set
            {
                if (Settings.ParentProfile != value)
                {
                    // The placeholder is recognised by its name only, and choosing it clears the
                    // link by storing an empty Guid.
                    if (value.Name.Equals("<None>"))
                        Settings.ParentProfileId = Guid.Empty;
                    else
                    {
                        Settings.ParentProfileId = value.Id;
                        OnPropertyChanged("SelectedParentProfile");
                    }
                    // Rebuilds Fields so they show what the newly chosen parent chain provides.
                    RefreshFields();
                }
            }
        }

        #endregion

        #region Parent Profiles List

        /// <summary>
        /// Dropdown to select Parent Extraction Profile.
        /// </summary>
        public List<SettingsProfile> ParentProfilesList
        {
            get
            {
                if (parentProfilesList == null)
                {
                    // Default profiles and this profile itself are excluded, so this profile
                    // cannot be chosen as its own parent; the rest are sorted by name.
                    parentProfilesList = CEImport.Settings.ProfilesCollection.ExtractionSettingsProfiles.Where(p => !p.IsDefault && p.Id != SelectedProfile.Id).OrderBy(p => p.Name).ToList();
                    // A freshly created, unsaved ExtractionSettings acts as the "<None>" choice.
                    parentProfilesList.Insert(0, new ExtractionSettings() { Name = "<None>" });
                }
                return parentProfilesList;
            }
        }

        #endregion
        #region Commands

        #region Add

        /// <summary>
        /// AddExtractionField command executes procedure to add a new extraction field.
        /// </summary>
        public DelegateCommand AddFieldCommand
        {
            get
            {
                if (addFieldCommand == null)
                {
                    // Always executable, so adding needs no selection.
                    addFieldCommand = new DelegateCommand((p) => AddField(), (p) => true);
                }
                return addFieldCommand;
            }
        }

        #endregion

        #region Remove

        /// <summary>
        /// RemoveExtractionField command executes procedure to remove selected extraction field.
        /// </summary>
        public DelegateCommand RemoveFieldCommand
        {
            get
            {
                if (removeFieldCommand == null)
                    removeFieldCommand = new DelegateCommand((p) => RemoveField(), (p) => SelectedField != null);
                return removeFieldCommand;
            }
        }

        #endregion

        #region MoveUpDown

        /// <summary>
        /// MoveUpExtractionField command executes procedure to move up selected extraction field.
        /// </summary>
        public DelegateCommand MoveUpFieldCommand
        {
            get
            {
                if (moveUpFieldCommand == null)
                    moveUpFieldCommand = new DelegateCommand((p) => MoveUpField(p as ExtractionFieldViewModel), (p) => SelectedField != null);
                return moveUpFieldCommand;
            }
        }

        /// <summary>
        /// MoveDownExtractionField command executes procedure to move down selected extraction field.
        /// </summary>
        public DelegateCommand MoveDownFieldCommand
        {
            get
            {
                if (moveDownFieldCommand == null)
                    moveDownFieldCommand = new DelegateCommand((p) => MoveDownField(p as ExtractionFieldViewModel), (p) => SelectedField != null);
                return moveDownFieldCommand;
            }
        }

        #endregion

        #region EditScript

        /// <summary>
        /// Edit script 
        /// </summary>
        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                    editScriptCommand = new DelegateCommand((p) => EditScript(), p => MainSettings.IsAdvancedMode);

                return editScriptCommand;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Reading Fields in the loop condition creates the collection, so fields is not null by
        /// the time Add runs.
        /// </summary>
        protected internal void AddField()
        {
            ExtractionField field = new ExtractionField();
            int i = 1;
            field.Name = "<New Field " + i.ToString() + ">";
            // Increments i until the name differs from every field name. Example: when "<New Field
            // 1>" is taken, the loop tries "<New Field 1>" again and then "<New Field 2>".
            while (Fields.Any(p => p.Name.Equals(field.Name)))
            {
                field.Name = "<New Field " + i++.ToString() + ">";
            }
            // The Add notification makes the handler place the new field into
            // Settings.ExtractionFields.
            fields.Add(new ExtractionFieldViewModel(field, Settings.ExtractionFields, this));
            MessageHandler.SendMessage(Properties.Resources.Message_Account_Added);
        }

        protected internal void CopyField()
        {
            if (SelectedField != null)
            {
                // Works on a deep copy, so editing the copy leaves the source field unchanged.
                ExtractionField field = ObjectCopier.Clone(SelectedField.ExtractionField as ExtractionField);
                int i = 1;
                string temp = field.Name;
                // The clone starts with the source's name, which is already in the list, so at
                // least one suffix is added. Example: "Total" becomes "Total - Copy1", or "Total -
                // Copy2" if that name is taken.
                while (Fields.Any(p => p.Name.Equals(field.Name)))
                {
                    field.Name = temp + " - Copy" + i++.ToString();
                }
                field.Id = Guid.NewGuid(); // Important that we are giving the copied field a different guid
                fields.Add(new ExtractionFieldViewModel(field, Settings.ExtractionFields, this));
                MessageHandler.SendMessage(Properties.Resources.Message_Account_Added);
            }
        }

        protected internal void RemoveField()
        {
            MessageHandler.SendMessage("Field removed: " + SelectedField.Name);
            if (SelectedField != null)
                fields.Remove(SelectedField);
            OnPropertyChanged("Fields");
        }

        /// <summary>
        /// Turns the selected inherited field into an own field: the inherited entry is taken out
        /// of the view and replaced by a cloned view model whose search type is set to Inherited.
        /// </summary>
        protected void OverrideField()
        {
            if (SelectedField != null)
            {
                var field = SelectedField;
                fields.Remove(SelectedField);
                field.IsInherited = false;
                ExtractionFieldViewModel overridedField = new ExtractionFieldViewModel(ObjectCopier.Clone(field.ExtractionField as ExtractionField), Settings.ExtractionFields, this);
                overridedField.ExtractionField.SetSearchType(SearchTypes.Inherited);
                // Added at the end, so the handler inserts the clone into the profile's own
                // fields, after any own fields already there.
                fields.Add(overridedField);
                OnPropertyChanged("Fields");
            }
        }

        /// <summary>
        /// Resets the selected field's values to empty, false or 1; there is no null check, so a
        /// field must be selected, which the context menu ensures by enabling CLEAR only with a
        /// selection.
        /// </summary>
        protected void ClearField()
        {
            SelectedField.SearchType = SearchTypes.None;
            SelectedField.FixedValue = "";
            SelectedField.DefaultValue = "";
            SelectedField.Description = "";
            SelectedField.IsRequired = false;
            SelectedField.DistinctValues = false;
            SelectedField.MaxAlternatives = 1;
            SelectedField.AlternativeIndex = 1;
        }

        private void MoveUpField(ExtractionFieldViewModel p)
        {
            var fieldF = p != null ? p : SelectedField;
            int index = Fields.IndexOf(fieldF);
            // The index > 0 check leaves the first item and fields not in the list (IndexOf gives
            // -1) untouched; Move raises a Move notification, which reorders the stored settings
            // too.
            if (index > 0)
                Fields.Move(index, index - 1);
        }

        private void MoveDownField(ExtractionFieldViewModel p)
        {
            var field = p != null ? p : SelectedField;
            int index = Fields.IndexOf(field);
            // If the field is not in the list, IndexOf gives -1 and nothing is moved.
            if (index >= 0 && index < Fields.Count - 1)
                Fields.Move(index, index + 1);
        }

        #region Script

        ScriptEditorViewModel ScriptEditorVm { get; set; }

        /// <summary>
        /// Opens the profile's extraction script in a maximized modal dialog owned by the
        /// application's first window.
        /// </summary>
        private void EditScript()
        {
            ScriptEditorDialogViewModel model = new ScriptEditorDialogViewModel(ProfileName, "Extraction", "SampleExtraction")
            {
                SaveAsVisibility = Visibility.Collapsed,
                TestScriptVisibility = Visibility.Collapsed,
            };

            ScriptDialog dialog = new ScriptDialog
            {
                DataContext = model,
                Owner = Application.Current.Windows[0],
                WindowState = WindowState.Maximized
            };
            dialog.ShowDialog();
            // The editor is kept only when the dialog ends with true; closing or cancelling clears
            // it, so OnSaveAction then saves nothing.
            if (dialog.DialogResult.GetValueOrDefault())
                ScriptEditorVm = model.ScriptEditorVm;
            else
                ScriptEditorVm = null;
        }

        /// <summary>
        /// Saves the script document only if the last EditScript dialog was confirmed.
        /// </summary>
        public void OnSaveAction()
        {
            if (ScriptEditorVm != null)
                Scripting.DocumentSave(ScriptEditorVm.Document);
        }

        public void OnSaveAsAction(string oldName = "")
        {
            // The name "Disabled" is handled separately: that script document is renamed to the
            // profile's name instead of being loaded and saved under a new name.
            if(oldName.Equals("Disabled"))
            {
                Scripting.UpdateDocumentName("Disabled", Settings.Name);
            }
            else
                Scripting.DocumentLoadAndSaveAs(oldName, "Extraction", "SampleExtraction", Settings.Name);
        }

        #endregion

        /// <summary>
        /// Rebuilds Fields: inherited fields from the nearest parent upward, then the profile's own
        /// fields, with own fields replacing inherited ones that share their name.
        /// </summary>
        private void RefreshFields()
        {
            // Stops the handler from running for each Add during the rebuild; otherwise it would
            // reinsert fields into Settings.ExtractionFields while the loops below enumerate that
            // list.
            Fields.SuspendNotifications();
            fields.Clear();
            var parent = Settings.ParentProfile;
            while (parent != null)
            {
                // Each parent's fields are walked from last to first, so they are appended in
                // reverse order.
                for (int i = parent.ExtractionFields.Count - 1; i >= 0; i--)
                {
                    // Name matching ignores case, and the first match wins. Example: if both the
                    // parent and the grandparent define "Date", only the parent's field is shown.
                    if (!fields.Any(p => p.Name.Equals(parent.ExtractionFields[i].Name, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var overriddenField = new ExtractionFieldViewModel(parent.ExtractionFields[i], Settings.ExtractionFields, this) { IsInherited = true };
                        fields.Add(overriddenField);
                    }
                }
                parent = parent.ParentProfile;
            }

            // Own fields that match the inherited field with the same name according to
            // CompareField are gathered here and removed only after the loop, because removing
            // them inside the foreach would change the list while it is being enumerated.
            List<IExtractionField> OverriddenFields = new List<IExtractionField>();
            foreach (IExtractionField field in Settings.ExtractionFields)
            {
                var existingField = fields.FirstOrDefault(p => p.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase));
                if (existingField != null && existingField.ExtractionField.CompareField(field))
                    OverriddenFields.Add(field);
            }
            OverriddenFields.ForEach(p => Settings.ExtractionFields.Remove(p));

            foreach (IExtractionField field in Settings.ExtractionFields)
            {
                var existingField = fields.FirstOrDefault(p => p.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase));
                // An own field with the name of an inherited one takes its place; it is moved to
                // the end of the list and marked IsOverridden.
                if (existingField != null)
                {
                    fields.Remove(existingField);
                    fields.Add(new ExtractionFieldViewModel(field, Settings.ExtractionFields, this) { IsOverridden = true });
                }
                else
                    fields.Add(new ExtractionFieldViewModel(field, Settings.ExtractionFields, this));
            }
            Fields.ResumeNotifications();
        }

        /// <summary>
        /// Runs extraction for TestFileName on a background-style path with a progress window;
        /// cancellation via cts, failures and success all close that window.
        /// </summary>
        protected override void ProcessTestFile()
        {
            try
            {
                cts = new CancellationTokenSource();
                ConsoleProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(data => SendMessage(data));

                IsBusy = true;

                //LoadOcrResults
                List<OcrResult> OcrResults = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);
                // A clone is used so that adding the inherited fields below leaves the edited
                // profile unchanged.
                ExtractionSettings settings = ObjectCopier.Clone(Settings);
                ScriptEventHelper seh = new ScriptEventHelper();
                InitializeProgressWindow(true, "Executing extraction ...");

                Extractor extractor = new Extractor(progress, 0, cts.Token);
                extractor.InitializeScript(settings.Name, null, Global.LoadedConfigId);
                WorkflowDocument doc = new WorkflowDocument(Path.GetFileName(TestFileName), TestFileName);

                // Only the profile's own fields of FieldType Normal get a result slot here;
                // inherited fields are added next without a type filter.
                foreach (IExtractionField field in settings.ExtractionFields.Where(p => p.FieldType == FieldTypes.Normal))
                {
                    doc.ExtractionResults.Results.Add(new ExtractionResult() { ExtractionField = field });
                }

                foreach (IExtractionFieldViewModel p in fields.Where(p => p.IsInherited))
                {
                    settings.ExtractionFields.Add(p.ExtractionField);
                    doc.ExtractionResults.Results.Add(new ExtractionResult() { ExtractionField = p.ExtractionField });
                }

                // The OCR results are attached to the document's first media entry, so doc.Media
                // must already hold at least one entry.
                doc.Media[0].OcrResults = OcrResults;
                doc.DocumentTypes.Add(new DocumentType("Unclassified") { Id = Guid.Empty });
                // The timer starts after OCR loading, so the reported time covers setup and
                // extraction only.
                DateTime startTime = DateTime.Now;
                BaseDocumentProcess batch = new BaseDocumentProcess(0, null)
                {
                    Attachments = new List<WorkflowDocument>() { doc },
                    CurrentAssignedDocumentTypes = doc.DocumentTypes,
                    Info = new ImportInfo()
                };
                // The script's batch-loaded and batch-closed events enclose the extraction calls
                // and the storing of the OCR results.
                seh.ProcessBatchLoaded(batch);

                // The import process
                extractor.ExtractFieldsDocument(batch, doc, settings);
                extractor.ExtractZoneFieldsDocuments(batch, settings);

                OcrResultHandler.StoreOcrResults(doc);

                seh.ProcessBatchClosed(batch);

                DateTime endTime = DateTime.Now;
                //We have to close the progress window in the UI thread
                progWindow.Dispatcher.Invoke(progWindow.Close);

                DatabasesCollection.LocalDatabases.ForEach(p => (p as LocalDatabase).UnloadDatabase());
                // The elapsed time is cut to whole seconds. Example: 12.9 s is reported as 12.
                MessageHandler.SendMessage("Processing file extraction completed. Process time: " + ((int)(endTime - startTime).TotalSeconds).ToString() + " seconds");
                MessageHandler.SendTestResults?.Invoke(doc.ExtractionResults);
            }
            catch (OperationCanceledException)
            {
                //We have to close the progress window in the UI thread
                progWindow.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                //We have to close the progress window in the UI thread
                progWindow.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                // The token source is disposed on every path, including cancellation and errors.
                cts.Dispose();
            }
        }

        #region Context Menu

        /// <summary>
        /// Rebuilds the menu on each call so that each entry's enabled state matches the current
        /// selection.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();

            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, iconPath: "/SolveRia;component/Images/a.plus.png"));
            // Remove, Copy and Clear apply only to the profile's own fields, while Override is
            // enabled only for inherited ones.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedField != null && !SelectedField.IsInherited, iconPath: "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedField != null && !SelectedField.IsInherited, iconPath: "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("OVERRIDE", Properties.Resources.ContextMenu_Override, RunContextCommand, SelectedField != null && SelectedField.IsInherited, iconPath: "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem("CLEAR", Properties.Resources.ContextMenu_Clear, RunContextCommand, SelectedField != null && !SelectedField.IsInherited, iconPath: "/SolveRia;component/Images/a.edit.png"));
        }

        protected override void RunContext(string param)
        {
            // Replaces "FIELDS" and everything up to the last "{" with "{". Example:
            // "FIELDS.Total{x}" becomes "{x}"; "ADD" passes through unchanged.
            string command = System.Text.RegularExpressions.Regex.Replace(param, "FIELDS.*{", "{");
            // The match ignores case, but the default branch passes the string with its original
            // casing.
            switch (command.ToUpper())
            {
                case "ADD":
                    AddField();
                    break;
                case "REMOVE":
                    RemoveField();
                    break;
                case "COPY":
                    CopyField();
                    break;
                case "OVERRIDE":
                    OverrideField();
                    break;
                case "CLEAR":
                    ClearField();
                    break;
                default:
                    // Any string that is not a command is handed to the base class as a value for
                    // a field.
                    base.AddValueToField(command);
                    break;
            }
        }

        #endregion
    }
}
