/*
 * View model behind a validation settings profile in the WPF settings tree: it casts the base
 * class's selected profile to ValidationSettings and exposes its values to bindings, raising
 * change notifications on each write. The field and profile-mapping lists are rebuilt on every
 * read: the code walks up the parent chain to the workflow, gathers what upstream extraction or
 * classification activities deliver, merges that with the stored settings, and writes newly found
 * entries back into those settings. The action-button list is built once and mirrored into the
 * settings through a CollectionChanged handler. Commands open modal editors, and an edited script
 * is only saved when OnSaveAction runs.
 */
namespace SolveRia
{
    using CECommonUI;
    using CEScripting;
    using CEActValidation.Settings;
    using Telerik.Windows.Controls;
    using CECommon.Interfaces;
    using Telerik.Windows.Data;
    using System;
    using CECommon.Settings;
    using System.Linq;
    using CEImport.Settings;
    using CECommon;
    using System.Collections.Specialized;
    using CECommon.Structures;
    using System.Collections.Generic;
    using System.Windows;
    public class ValidationSettingsViewModel : SettingsProfileViewModel, IScriptViewModel
    {
        /// <summary>
        /// Cached collection that bindings keep referring to; the DocumentFields getter refills its
        /// contents on every read.
        /// </summary>
        RadObservableCollection<ValidationFieldViewModel> documentFields;
        ValidationFieldViewModel selectedDocumentField;
        RadObservableCollection<ValidationFieldViewModel> batchFields;
        ValidationFieldViewModel selectedBatchField;
        /// <summary>
        /// Filled only for the Multiple profile type; GenerateProfileMappingsCollection leaves it
        /// empty for Single.
        /// </summary>
        RadObservableCollection<ValidationProfileMappingViewModel> profileMappings;
        ValidationFieldViewModel selectedProfileMapping;
        /// <summary>
        /// Created lazily by the ActionButtons getter, which then subscribes
        /// ActionButtons_CollectionChanged so later edits reach Settings.ActionButtons.
        /// </summary>
        RadObservableCollection<ValidationActionButtonViewModel> actionButtons;
        ValidationActionButtonViewModel selectedActionButton;
        /// <summary>
        /// Lazily built copy of the global database list, with a "&lt;None&gt;" placeholder at
        /// index 0; DictionariesList is built the same way.
        /// </summary>
        List<BaseDataset> databasesList;
        List<BaseDataset> dictionariesList;

        public ValidationSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        /// <summary>
        /// Keeps Settings.ActionButtons in step with the view-model collection by adding or
        /// removing the wrapped Button model. Add and Remove then fall through to Reset, which
        /// raises a change for Name. Reset changes nothing in Settings, and any other action (Move,
        /// Replace) throws.
        /// </summary>
        private void ActionButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first item of the event is mirrored; AddActionButton and
                    // RemoveActionButton change one item at a time.
                    this.Settings.ActionButtons.Add((e.NewItems[0] as ValidationActionButtonViewModel).Button);
                    goto case NotifyCollectionChangedAction.Reset;

                case NotifyCollectionChangedAction.Remove:
                    this.Settings.ActionButtons.Remove((e.OldItems[0] as ValidationActionButtonViewModel).Button);
                    goto case NotifyCollectionChangedAction.Reset;

                case NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged(nameof(Name));
                    break;

                default:
                    throw new Exception("Unhandled actionbuttons observablecollection action: " + e.Action.ToString());
            }
        }

        public ValidationSettings Settings
        {
            // Direct cast, so a profile of any other settings type throws InvalidCastException
            // here.
            get { return (ValidationSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public RadObservableCollection<ValidationFieldViewModel> DocumentFields
        {
            // Each read suspends notifications, clears the list, regenerates it and resumes. A
            // binding refresh therefore redoes the whole workflow merge and may add entries to
            // Settings.DocumentValFields as a side effect.
            get
            {
                if (documentFields == null)
                {
                    documentFields = new RadObservableCollection<ValidationFieldViewModel>();
                }

                documentFields.SuspendNotifications();
                documentFields.Clear();
                this.GenerateFieldsCollection(this.Settings.DocumentValFields, this.documentFields, FieldTypes.Document);
                documentFields.ResumeNotifications();

                return documentFields;
            }
        }

        public ValidationFieldViewModel SelectedDocumentField
        {
            get { return selectedDocumentField; }
            set
            {
                if (selectedDocumentField != value)
                {
                    selectedDocumentField = value;
                    OnPropertyChanged(nameof(SelectedDocumentField));
                }

                // Clears the batch selection through its backing field, with no notification. This
                // runs on every set, including null, so ClearField sees at most the field selected
                // most recently.
                selectedBatchField = null;
            }
        }

        public RadObservableCollection<ValidationFieldViewModel> BatchFields
        {
            // Same rebuild pattern as DocumentFields, but it uses the batch field list and
            // FieldTypes.Batch.
            get
            {
                if (batchFields == null)
                {
                    batchFields = new RadObservableCollection<ValidationFieldViewModel>();
                }

                batchFields.SuspendNotifications();
                batchFields.Clear();
                this.GenerateFieldsCollection(this.Settings.BatchValFields, this.batchFields, FieldTypes.Batch);
                batchFields.ResumeNotifications();

                return batchFields;
            }
        }

        public ValidationFieldViewModel SelectedBatchField
        {
            get { return selectedBatchField; }
            set
            {
                if (selectedBatchField != value)
                {
                    selectedBatchField = value;
                    OnPropertyChanged(nameof(SelectedBatchField));
                }

                // Mirror of SelectedDocumentField: picking a batch field drops the document
                // selection.
                selectedDocumentField = null;
            }
        }

        public RadObservableCollection<ValidationProfileMappingViewModel> ProfileMappings
        {
            // Rebuilt on every read, like the field lists; for the Multiple type this can append
            // new mappings to Settings.ProfileMappings.
            get
            {
                if (profileMappings == null)
                {
                    profileMappings = new RadObservableCollection<ValidationProfileMappingViewModel>();
                }

                profileMappings.SuspendNotifications();
                profileMappings.Clear();
                this.GenerateProfileMappingsCollection(this.profileMappings);
                profileMappings.ResumeNotifications();

                return profileMappings;
            }
        }

        public ValidationFieldViewModel SelectedProfileMapping
        {
            get { return selectedProfileMapping; }
            set
            {
                if (selectedProfileMapping != value)
                {
                    selectedProfileMapping = value;
                    OnPropertyChanged(nameof(SelectedProfileMapping));
                }
            }
        }

        public RadObservableCollection<ValidationActionButtonViewModel> ActionButtons
        {
            get
            {
                // The handler is attached only after the initial fill, so loading the existing
                // buttons does not add them to Settings.ActionButtons a second time.
                if (actionButtons == null)
                {
                    actionButtons = new RadObservableCollection<ValidationActionButtonViewModel>();
                    foreach (var valfield in Settings.ActionButtons)
                    {
                        this.actionButtons.Add(new ValidationActionButtonViewModel(valfield, Settings, this));
                    }
                    actionButtons.CollectionChanged += ActionButtons_CollectionChanged;
                }

                return actionButtons;
            }
        }

        public ValidationActionButtonViewModel SelectedActionButton
        {
            get { return selectedActionButton; }
            set
            {
                if (selectedActionButton != value)
                {
                    selectedActionButton = value;
                    OnPropertyChanged(nameof(SelectedActionButton));
                }
            }
        }

        /// <summary>
        /// Builds the field view models for one list (document or batch). The Multiple profile type
        /// gets no fields. Stored entries flagged IsDefaultSettings are removed first. With a
        /// parent, the method finds the enclosing workflow and collects fields of the requested
        /// type from every non-default extraction activity that HasEndPointActivity links to the
        /// parent's ActivityContainer. When names clash case-insensitively, the first one found
        /// wins. If there is no parent, the stored fields are listed as they are. If the parent
        /// chain has no WorkflowViewModel, the list stays empty.
        /// </summary>
        private void GenerateFieldsCollection(List<ValidationField> fieldsColl, RadObservableCollection<ValidationFieldViewModel> observableFieldsColl, FieldTypes fieldType)
        {
            if (this.ProfileType == ValidationProfileTypes.Multiple)
            {
                return;
            }

            // Stored defaults are dropped up front, so the filter in the no-parent branch below
            // never excludes anything.
            fieldsColl.RemoveAll(p => p.IsDefaultSettings == true);

            if (this.Parent != null)
            {
                var vm = this.Parent;
                // Climbs the view-model tree until it reaches the workflow node, or runs out of
                // parents.
                while (vm != null && vm is not WorkflowViewModel)
                {
                    vm = vm.Parent;
                }
                if (vm != null)
                {
                    Workflow root = (vm as WorkflowViewModel).Workflow;

                    var activityCts = root.Activities.Where(p => p.ActivityType == CECommon.ActivityTypes.Extraction && !p.ActivitySettings.IsDefault).ToList();
                    var workflows = new List<VeltaRio.Settings.ExtractionSettings>();
                    foreach (var act in activityCts)
                    {
                        // The parent must be a BaseProfileSelectViewModel, or this cast throws.
                        // Shared settings objects are taken only once, and each one is reset
                        // before its ExtractionFieldsAll is read below.
                        if (root.HasEndPointActivity(act, ((BaseProfileSelectViewModel)this.Parent).ActivityContainer) && !workflows.Contains(act.ActivitySettings))
                        {
                            workflows.Add(act.ActivitySettings as VeltaRio.Settings.ExtractionSettings);
                            (act.ActivitySettings as VeltaRio.Settings.ExtractionSettings).ResetExtractionFieldsAll();
                        }
                    }

                    var extractionFields = new List<IExtractionField>();
                    foreach (var wf in workflows)
                    {
                        foreach (var fExtraction in wf.ExtractionFieldsAll.Where(p => p.FieldType == fieldType))
                        {
                            if (!extractionFields.Any(p => p.Name.Equals(fExtraction.Name, StringComparison.InvariantCultureIgnoreCase)))
                            {
                                extractionFields.Add(fExtraction);
                            }
                        }
                    }

                    // Example: stored [InvoiceNo, OldField], extracted [invoiceno, Vendor].
                    // InvoiceNo matches, takes the extracted FieldType and is applicable. OldField
                    // has no source, so it gets FieldType Document and is shown as not applicable.
                    // Vendor is left over for the next loop.
                    foreach (var fv in fieldsColl)
                    {
                        var idx = extractionFields.FindIndex(p => p.Name.Equals(fv.Name, StringComparison.InvariantCultureIgnoreCase));
                        if(idx > -1)
                        {
                            fv.FieldType = extractionFields[idx].FieldType;
                            observableFieldsColl.Add(new ValidationFieldViewModel(fv, this.Settings, this) { IsApplicable = true });
                            // Removing the matched entry stops the leftover loop below from adding
                            // a duplicate row for it.
                            extractionFields.RemoveAt(idx);
                        }
                        else
                        {
                            fv.FieldType = FieldTypes.Document;
                            observableFieldsColl.Add(new ValidationFieldViewModel(fv, this.Settings, this) { IsApplicable = false });
                        }
                    }

                    // Extracted fields with no stored entry become new ValidationField rows.
                    foreach (var f1 in extractionFields)
                    {
                        observableFieldsColl.Add(new ValidationFieldViewModel(new ValidationField() { Name = f1.Name, FieldType = f1.FieldType }, this.Settings, this) { IsApplicable = true });
                    }

                    // Writes the rows created above back into the stored list, matched by name
                    // case-insensitively, so they persist with the settings.
                    foreach (var f2 in observableFieldsColl)
                    {
                        if (fieldsColl.FirstOrDefault(p => p.Name.Equals(f2.Field.Name, StringComparison.InvariantCultureIgnoreCase)) == null)
                        {
                            fieldsColl.Add(f2.Field);
                        }
                    }
                }
            }
            else
            {
                foreach (var field in fieldsColl.Where(p => p.IsDefaultSettings == false))
                {
                    observableFieldsColl.Add(new ValidationFieldViewModel(field, this.Settings, this) { IsApplicable = true });
                }
            }
        }

        /// <summary>
        /// Builds the document-type to profile mappings for the Multiple profile type; Single
        /// returns an empty list. Stored mappings with an empty ProfileId are dropped first. Names
        /// are then gathered from non-default classification activities linked to the end point, in
        /// the same way GenerateFieldsCollection gathers fields. Without a parent, the stored
        /// mappings are listed as they are.
        /// </summary>
        private void GenerateProfileMappingsCollection(RadObservableCollection<ValidationProfileMappingViewModel> observableFieldsColl)
        {
            if (this.ProfileType == ValidationProfileTypes.Single)
            {
                return;
            }

            Settings.ProfileMappings.RemoveAll(p => p.ProfileId == Guid.Empty );

            if (this.Parent != null)
            {
                var vm = this.Parent;
                while (vm != null && vm is not WorkflowViewModel)
                {
                    vm = vm.Parent;
                }
                if (vm != null)
                {
                    Workflow root = (vm as WorkflowViewModel).Workflow;

                    var activityCts = root.Activities.Where(p => p.ActivityType == CECommon.ActivityTypes.Classification && !p.ActivitySettings.IsDefault).ToList();
                    var workflows = new List<CEActClassification.Settings.ClassificationSettings>();
                    foreach (var act in activityCts)
                    {
                        if (root.HasEndPointActivity(act, ((BaseProfileSelectViewModel)this.Parent).ActivityContainer) && !workflows.Contains(act.ActivitySettings))
                        {
                            workflows.Add(act.ActivitySettings as CEActClassification.Settings.ClassificationSettings);
                        }
                    }

                    var profileMappingNames = new List<string>();
                    // "Unclassified" always gets a row. A document type with the same name removes
                    // it and re-adds it in that type's position.
                    profileMappingNames.Add("Unclassified");
                    foreach (var wf in workflows)
                    {
                        foreach (var type in wf.DocumentTypes)
                        {
                            // Removing before adding keeps each name once, case-insensitively, at
                            // the position of its last occurrence.
                            profileMappingNames.RemoveAll(p => p.Equals(type.Name, StringComparison.InvariantCultureIgnoreCase));
                            profileMappingNames.Add(type.Name);
                        }
                    }

                    // Each stored mapping is shown and its name is struck off. Example: types
                    // Invoice and Receipt with a stored "invoice" mapping give rows invoice, then
                    // new ones for Unclassified and Receipt. A stored mapping for a type no longer
                    // in the workflow is still shown.
                    foreach (var pm in Settings.ProfileMappings)
                    {
                        profileMappingNames.RemoveAll(p => p.Equals(pm.DocumentType, StringComparison.InvariantCultureIgnoreCase));
                        observableFieldsColl.Add(new ValidationProfileMappingViewModel(pm, this.Settings, this));
                    }

                    // Names still left get a fresh mapping that is added to both Settings and the
                    // view.
                    foreach (var name in profileMappingNames)
                    {
                        var profileMap = new ValidationProfileMapping() { DocumentType = name };
                        this.Settings.ProfileMappings.Add(profileMap);
                        observableFieldsColl.Add(new ValidationProfileMappingViewModel(profileMap, this.Settings, this));
                    }
                }
            }
            else
            {
                foreach (var profMap in Settings.ProfileMappings)
                {
                    observableFieldsColl.Add(new ValidationProfileMappingViewModel(profMap, this.Settings, this));
                }
            }
        }

        public bool AllowUnmappedDocuments
        {
            get { return Settings.AllowUnmappedDocuments; }
            set
            {
                Settings.AllowUnmappedDocuments = value;
                OnPropertyChanged(nameof(AllowUnmappedDocuments));
            }
        }

        public bool PartialRelease
        {
            get { return Settings.PartialRelease; }
            set
            {
                Settings.PartialRelease = value;
                OnPropertyChanged(nameof(PartialRelease));
            }
        }

        public bool IsRetainExecutedLocators
        {
            get { return Settings.IsRetainExecutedLocators; }
            set
            {
                Settings.IsRetainExecutedLocators = value;
                OnPropertyChanged(nameof(IsRetainExecutedLocators));
            }
        }

        public string ProfileTag
        {
            get { return Settings.ProfileTag; }
            set
            {
                Settings.ProfileTag = value;
                OnPropertyChanged(nameof(ProfileTag));
            }
        }

        public string ProfileTagExtra
        {
            get { return Settings.ProfileTagExtra; }
            set
            {
                Settings.ProfileTagExtra = value;
                OnPropertyChanged(nameof(ProfileTagExtra));
            }
        }

        public string BatchHeader
        {
            get { return Settings.BatchHeader; }
            set
            {
                Settings.BatchHeader = value;
                OnPropertyChanged(nameof(BatchHeader));
            }
        }

        public string DocumentCaption1
        {
            get { return Settings.DocumentCaption1; }
            set
            {
                Settings.DocumentCaption1 = value;
                OnPropertyChanged(nameof(DocumentCaption1));
            }
        }

        public string DocumentCaption2
        {
            get { return Settings.DocumentCaption2; }
            set
            {
                Settings.DocumentCaption2 = value;
                OnPropertyChanged(nameof(DocumentCaption2));
            }
        }

        public string DocumentCaption3
        {
            get { return Settings.DocumentCaption3; }
            set
            {
                Settings.DocumentCaption3 = value;
                OnPropertyChanged(nameof(DocumentCaption3));
            }
        }

        public CloseBatchDialogLogic CloseBatchDialogLogic
        {
            get { return Settings.CloseBatchDialogLogic; }
            set
            {
                Settings.CloseBatchDialogLogic = value;
                OnPropertyChanged(nameof(CloseBatchDialogLogic));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> CloseBatchDialogLogicList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<CloseBatchDialogLogic>();
            }
        }

        public ValidationExportQuality ExportQuality
        {
            get { return Settings.ExportQuality; }
            set
            {
                Settings.ExportQuality = value;
                OnPropertyChanged(nameof(ExportQuality));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ExportQualityList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidationExportQuality>();
            }
        }

        /// <summary>
        /// Also notifies the two visibilities that depend on this value.
        /// </summary>
        public InvalidValidationActions InvalidValidationAction
        {
            get { return Settings.InvalidValidationAction; }
            set
            {
                Settings.InvalidValidationAction = value;
                OnPropertyChanged(nameof(InvalidValidationAction));
                OnPropertyChanged(nameof(ValidationModuleVisibility));
                OnPropertyChanged(nameof(EditDocumentTemplateVisibility));
            }
        }

        public IEnumerable<KeyValuePair<string, string>> InvalidValidationActionsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<InvalidValidationActions>();
            }
        }

        /// <summary>
        /// Changing the type discards the data the other type uses: Single clears the profile
        /// mappings, while Multiple clears the document fields and replaces DocumentTemplate with a
        /// new one. Batch fields are kept in both cases. No notification is raised for
        /// DocumentFields or ProfileMappings here.
        /// </summary>
        public ValidationProfileTypes ProfileType
        {
            get { return Settings.ProfileType; }
            set
            {
                Settings.ProfileType = value;
                OnPropertyChanged(nameof(ProfileType));
                OnPropertyChanged(nameof(ProfileTypeSingleVisibility));
                OnPropertyChanged(nameof(ProfileTypeMultiVisibility));
                OnPropertyChanged(nameof(EditDocumentTemplateVisibility));

                if (value == ValidationProfileTypes.Single)
                {
                    Settings.ProfileMappings.Clear();
                }
                else if (value == ValidationProfileTypes.Multiple)
                {
                    Settings.DocumentValFields.Clear();
                    Settings.DocumentTemplate = new CEActValidation.ValidationFormTemplate();
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ProfileTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidationProfileTypes>();
            }
        }

        public Visibility ProfileTypeSingleVisibility
        {
            get { return this.ProfileType == ValidationProfileTypes.Single ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ProfileTypeMultiVisibility
        {
            get { return this.ProfileType == ValidationProfileTypes.Multiple ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ValidationModuleVisibility
        {
            get { return this.InvalidValidationAction == InvalidValidationActions.DocumentModule ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Depends on two settings, so both the InvalidValidationAction and ProfileType setters
        /// raise a change for it.
        /// </summary>
        public Visibility EditDocumentTemplateVisibility
        {
            get { return (this.InvalidValidationAction == InvalidValidationActions.DocumentModule && this.ProfileType == ValidationProfileTypes.Single) ? Visibility.Visible : Visibility.Collapsed; }
        }

        public CECommon.Structures.BaseDataset SelectedDescriptionValueDictionary
        {
            get
            {
                // A null setting is shown as DictionariesList.First(), which is the "<None>"
                // placeholder.
                return Settings.DescriptionValueDictionary == null ? DictionariesList.First() : Settings.DescriptionValueDictionary;
            }
            set
            {
                if (Settings.DescriptionValueDictionary != value)
                {
                    // Choosing the placeholder stores null. Any other value is cast with `as`, so
                    // an item that is not a Dictionary is also stored as null.
                    if (value.Name.Equals("<None>"))
                    {
                        Settings.DescriptionValueDictionary = null;
                    }
                    else
                    {
                        Settings.DescriptionValueDictionary = value as VeltaRio.Settings.ExtractionTypes.Dictionary;
                    }                    

                    OnPropertyChanged(nameof(SelectedDescriptionValueDictionary));
                }
            }
        }

        public CECommon.Structures.BaseDataset SelectedResourceDatabase
        {
            get
            {
                // Same placeholder handling as SelectedDescriptionValueDictionary, using the
                // database list.
                return Settings.ResourceDatabase == null ? DatabasesList.First() : Settings.ResourceDatabase;
            }
            set
            {
                if (Settings.ResourceDatabase != value)
                {
                    if (value.Name.Equals("<None>"))
                    {
                        Settings.ResourceDatabase = null;
                    }
                    else
                    {
                        Settings.ResourceDatabase = value as VeltaRio.Settings.ExtractionTypes.LocalDatabase;
                    }

                    OnPropertyChanged(nameof(SelectedResourceDatabase));
                }
            }
        }

        public List<BaseDataset> DatabasesList
        {
            get
            {
                if (this.databasesList == null)
                {
                    // ToList copies the global collection when first read, so databases added to
                    // it later do not appear in this cached list.
                    this.databasesList = VeltaRio.Settings.DatabasesCollection.LocalDatabases.ToList<BaseDataset>();

                    this.databasesList.Insert(0, new VeltaRio.Settings.ExtractionTypes.LocalDatabase() { Name = "<None>" });
                }

                return this.databasesList;
            }
        }

        public List<BaseDataset> DictionariesList
        {
            get
            {
                if (this.dictionariesList == null)
                {
                    this.dictionariesList = VeltaRio.Settings.DatabasesCollection.Dictionaries.ToList<BaseDataset>();

                    this.dictionariesList.Insert(0, new VeltaRio.Settings.ExtractionTypes.Dictionary() { Name = "<None>" });
                }

                return this.dictionariesList;
            }
        }

        DelegateCommand editScriptCommand;
        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                {
                    // The command can run only while MainSettings.IsAdvancedMode is true.
                    editScriptCommand = new DelegateCommand(p => { EditScript(); }, p => { return MainSettings.IsAdvancedMode; });
                }
                return editScriptCommand;
            }
        }

        DelegateCommand editBatchTemplateCommand;
        public DelegateCommand EditBatchTemplateCommand
        {
            get
            {
                if (editBatchTemplateCommand == null)
                {
                    editBatchTemplateCommand = new DelegateCommand(p => { OpenValidationEditor(FieldTypes.Batch); }, p => { return true; });
                }
                return editBatchTemplateCommand;
            }
        }
        DelegateCommand editDocumentTemplateCommand;
        public DelegateCommand EditDocumentTemplateCommand
        {
            get
            {
                if (editDocumentTemplateCommand == null)
                {
                    editDocumentTemplateCommand = new DelegateCommand(p => { OpenValidationEditor(FieldTypes.Document); }, p => { return true; });
                }
                return editDocumentTemplateCommand;
            }
        }

        /// <summary>
        /// Opens the template designer for the batch or document form as a maximized modal dialog
        /// owned by the application's first window. The dialog's view model is disposed after the
        /// dialog closes; the cast throws if that type does not implement IDisposable.
        /// </summary>
        private void OpenValidationEditor(FieldTypes type)
        {
            var design = new ValidationEditorDialogViewModel(Settings, type);
            var designDlg = new ValidationEditorDialog() { WindowState = WindowState.Maximized, Owner = Application.Current.Windows[0] , DataContext = design};
            designDlg.ShowDialog();
            ((IDisposable)design).Dispose();
        }

        /// <summary>
        /// Editor state from the last accepted script dialog, or null after a cancel; OnSaveAction
        /// reads it.
        /// </summary>
        private CEScriptingUI.ViewModels.ScriptEditorViewModel ScriptEditorVm
        {
            get;
            set;
        }

        /// <summary>
        /// Opens the script editor for this profile with the "Validation" and "SampleValidation"
        /// arguments, with Save As and Test hidden. Nothing is saved here: an accepted dialog keeps
        /// its editor, which is written out when OnSaveAction runs later.
        /// </summary>
        private void EditScript()
        {
            var scriptVm = new ScriptEditorDialogViewModel(ProfileName, "Validation", "SampleValidation");
            scriptVm.SaveAsVisibility = Visibility.Collapsed;
            scriptVm.TestScriptVisibility = Visibility.Collapsed;

            var scriptDlg = new ScriptDialog()
            {
                DataContext = scriptVm,
                Owner = Application.Current.Windows[0],
                WindowState = WindowState.Maximized
            };
            scriptDlg.ShowDialog();

            if (scriptDlg.DialogResult == true)
            {
                ScriptEditorVm = scriptVm.ScriptEditorVm;
            }
            else
            {
                // A cancel drops any editor kept from earlier, so OnSaveAction then writes no
                // script.
                ScriptEditorVm = null;
            }
        }

        /// <summary>
        /// Persists the script document kept by EditScript; it does nothing if no accepted edit is
        /// pending.
        /// </summary>
        public void OnSaveAction()
        {
            if (ScriptEditorVm != null)
            {
                Scripting.DocumentSave(ScriptEditorVm.Document);
            }
        }

        /// <summary>
        /// When oldName is "Disabled", the existing document is renamed to the profile name. Any
        /// other value, including the default empty string, loads the script stored under oldName
        /// and saves a copy under the current profile name.
        /// </summary>
        public void OnSaveAsAction(string oldName = "")
        {
            if (oldName.Equals("Disabled"))
            {
                CEScripting.Scripting.UpdateDocumentName("Disabled", this.Settings.Name);
            }
            else
            {
                Scripting.DocumentLoadAndSaveAs(oldName, "Validation", "SampleValidation", this.Settings.Name, false);
            }
        }

        /// <summary>
        /// Removes the selected field by name from Settings and raises a change for the list, so
        /// its getter runs and rebuilds it. A field still delivered by an upstream extraction
        /// activity is re-created during that rebuild.
        /// </summary>
        protected void ClearField()
        {
            if (this.SelectedDocumentField != null)
            {
                this.Settings.RemoveDocumentField(this.SelectedDocumentField.Name);
                OnPropertyChanged("DocumentFields");
            }

            if (this.SelectedBatchField != null)
            {
                this.Settings.RemoveBatchField(this.SelectedBatchField.Name);
                OnPropertyChanged("BatchFields");
            }
        }
        /// <summary>
        /// Creates a button with the first free name in the pattern NewButton&lt;n&gt;. Example
        /// with NewButton1 taken: the loop sets NewButton1 again (cnt becomes 2), then NewButton2
        /// (cnt becomes 3), which is free. Names are compared case-sensitively.
        /// </summary>
        protected internal void AddActionButton()
        {
            var btn = new ValidationActionButton();
            var cnt = 1;
            btn.Name = "NewButton1";
            btn.Text = "New Action";
            while (this.ActionButtons.Any(p => p.ButtonName.Equals(btn.Name)))
            {
                btn.Name = "NewButton" + cnt++;
            }

            // Adding to the collection fires ActionButtons_CollectionChanged, which also adds the
            // button model to Settings.ActionButtons.
            ActionButtons.Add(new ValidationActionButtonViewModel(btn, Settings, this));
        }
        protected internal void RemoveActionButton()
        {
            MessageHandler.SendMessage("Field removed: " + this.SelectedActionButton.Name);

            if (SelectedActionButton != null)
            {
                // Removing from the collection makes the CollectionChanged handler drop the button
                // from Settings.ActionButtons as well.
                ActionButtons.Remove(SelectedActionButton);
            }
            OnPropertyChanged("ActionButtons");
        }

        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            // One REMOVE item, enabled only while a document or batch field is selected.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_RemoveFIeld, RunContextCommand, this.SelectedBatchField != null || this.SelectedDocumentField != null, "/SolveRia;component/Images/a.cancel.png"));
        }
        public void ComposeContextMenuTags()
        {
            base.ComposeContextMenuFields(false, false, false, false);
        }
        /// <summary>
        /// Add is always enabled; Remove is enabled only while a button is selected.
        /// </summary>
        public void ComposeContextMenuActionButtons()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADDBUTTON", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVEBUTTON", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedActionButton != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        /// <summary>
        /// Command names are matched case-insensitively through ToUpper. Any name not handled here,
        /// such as those from ComposeContextMenuFields, goes to the base class.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "REMOVE":
                    ClearField();
                    break;
                case "REMOVEBUTTON":
                    RemoveActionButton();
                    break;
                case "ADDBUTTON":
                    AddActionButton();
                    break;
                default:
                    base.RunContext(param);
                    break;
            }
        }
    }
}
