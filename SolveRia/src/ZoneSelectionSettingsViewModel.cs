/*
 * Edits a zone selection settings profile for a WPF view by wrapping the profile object that the
 * base class holds and exposing its values as bindable properties, lists and commands. Document
 * fields are rebuilt on every read by merging the fields stored in the profile with the extraction
 * fields of the enclosing workflow. User edits to the field and action button collections flow
 * back into the profile through CollectionChanged handlers. Script editing keeps the dialog's
 * editor state until OnSaveAction or OnSaveAsAction writes it through the scripting layer.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CEImport.Settings;
using CEActZoneSelection.Settings;
using CEScriptingUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
    public class ZoneSelectionSettingsViewModel : SettingsProfileViewModel, IScriptViewModel
    {
        public ZoneSelectionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            // Binds the export profile picker to the profile's XlsExportSettings value, choosing
            // from the shared ExportExtInfoProfiles list.
            ExtInfoExportViewModel = new ProfileStringSelectViewModel("Xls export settings", ProfilesCollection.ExportExtInfoProfiles, Settings.XlsExportSettings, typeof(ExtInfoExportViewModel), Settings, this);
        }

        /// <summary>
        /// Mirrors user edits of the document field collection into Settings.DocumentValFields,
        /// reading only the first item of NewItems or OldItems. Each handled case falls through to
        /// Reset so that Name change is always raised, and any other action, such as Replace,
        /// throws.
        /// </summary>
        private void Fields_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New fields are appended at the end of the stored list, whatever index they
                    // were added at in the view collection.
                    Settings.DocumentValFields.Add(((ZoneSelectionFieldViewModel)e.NewItems![0]!).Field);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Remove:
                    Settings.DocumentValFields.Remove((e.OldItems![0] as ZoneSelectionFieldViewModel)!.Field);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Move:
                    // This runs after the view collection has already moved, so the index found is
                    // the item's new position. Example: [A, B, C] with C moved up becomes [A, C,
                    // B], fIndex is 1, and C is removed from the stored list and put back at index
                    // 1. The name match here is case-sensitive.
                    var fIndex = documentFields!.ToList().FindIndex(p => p.Name.Equals(((ZoneSelectionFieldViewModel)e.NewItems![0]!).Name));
                    Settings.DocumentValFields.Remove(((ZoneSelectionFieldViewModel)e.NewItems![0]!).Field);
                    Settings.DocumentValFields.Insert(fIndex, ((ZoneSelectionFieldViewModel)e.NewItems![0]!).Field);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged(nameof(Name));
                    break;
                default:
                    throw new Exception("Unhandled zoneSelectionFields observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Mirrors additions and removals of action buttons into Settings.ActionButtons. Unlike the
        /// field handler it has no Move case, so moving a button throws.
        /// </summary>
        private void ActionButtons_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Settings.ActionButtons.Add(((ZoneSelectionActionButtonViewModel)e.NewItems![0]!).Button);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Remove:
                    Settings.ActionButtons.Remove((e.OldItems![0] as ZoneSelectionActionButtonViewModel)!.Button);
                    goto case NotifyCollectionChangedAction.Reset;
                case NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged(nameof(Name));
                    break;
                default:
                    throw new Exception("Unhandled actionbuttons observablecollection action: " + e.Action.ToString());
            }
        }


        public ZoneSelectionSettings Settings
        {
            // The profile held by the base class is assumed to be a ZoneSelectionSettings; any
            // other type makes this cast throw.
            get { return (ZoneSelectionSettings)base.SelectedProfile; }
            set
            {
                base.SelectedProfile = value;
                OnPropertyChanged(nameof(Settings));
            }
        }


        private RadObservableCollection<ZoneSelectionFieldViewModel>? documentFields;
        /// <summary>
        /// Rebuilds the collection from the profile and the workflow on every read, so each read
        /// yields new field view model instances. Writes such as
        /// OnPropertyChanged(nameof(DocumentFields)) rely on this to refresh the view.
        /// </summary>
        public RadObservableCollection<ZoneSelectionFieldViewModel> DocumentFields
        {
            get
            {
                if (documentFields == null)
                {
                    documentFields = new RadObservableCollection<ZoneSelectionFieldViewModel>();
                    DocumentFields.CollectionChanged += Fields_CollectionChanged;

                }
                // Notifications are suspended while the collection is cleared and refilled. This
                // keeps the rebuild from being replayed into Settings.DocumentValFields one item
                // at a time through Fields_CollectionChanged.
                documentFields.SuspendNotifications();
                documentFields.Clear();
                // Because the rebuild creates new instances, the current selection is saved here
                // and restored afterwards by matching names (case-sensitive).
                var curValSelection = SelectedDocumentField;

                GenerateFieldsCollection(Settings.DocumentValFields, documentFields, FieldTypes.DocumentField);
                if (curValSelection != null)
                    SelectedDocumentField = documentFields.FirstOrDefault(p => p.Name.Equals(curValSelection.Name));
                documentFields.ResumeNotifications();

                return documentFields;
            }
        }


        private RadObservableCollection<ZoneSelectionFieldViewModel>? batchFields;
        /// <summary>
        /// Rebuilt on each read like DocumentFields, but from a fresh empty list. Its entries come
        /// only from batch-type extraction fields found in the workflow, so with no parent it stays
        /// empty.
        /// </summary>
        public RadObservableCollection<ZoneSelectionFieldViewModel> BatchFields
        {
            get
            {
                if (batchFields == null)
                {
                    batchFields = new RadObservableCollection<ZoneSelectionFieldViewModel>();

                }
                batchFields.SuspendNotifications();
                batchFields.Clear();

                GenerateFieldsCollection(new List<ZoneSelectionField>(), batchFields, FieldTypes.BatchField);
                batchFields.ResumeNotifications();

                return batchFields;

            }
        }

        private ZoneSelectionFieldViewModel? selectedDocumentField;
        /// <summary>
        /// Changing the selection re-queries the three field commands, because each of them can
        /// only run while a field is selected.
        /// </summary>
        public ZoneSelectionFieldViewModel? SelectedDocumentField
        {
            get { return selectedDocumentField; }
            set
            {
                if (selectedDocumentField != value)
                {
                    selectedDocumentField = value;
                    OnPropertyChanged(nameof(SelectedDocumentField));
                    RemoveFieldCommand.InvalidateCanExecute();
                    MoveDownFieldCommand.InvalidateCanExecute();
                    MoveUpFieldCommand.InvalidateCanExecute();
                }

            }
        }

        private RadObservableCollection<ZoneSelectionActionButtonViewModel>? actionButtons;
        /// <summary>
        /// Built once from the profile. The handler is attached only after the initial fill, so the
        /// existing buttons are not added to Settings.ActionButtons a second time.
        /// </summary>
        public RadObservableCollection<ZoneSelectionActionButtonViewModel> ActionButtons
        {
            get
            {
                if (actionButtons == null)
                {
                    actionButtons = new RadObservableCollection<ZoneSelectionActionButtonViewModel>();
                    foreach (var btn in Settings.ActionButtons)
                        actionButtons.Add(new ZoneSelectionActionButtonViewModel(btn, Settings, this));
                    actionButtons.CollectionChanged += ActionButtons_CollectionChanged;
                }
                return actionButtons;
            }
        }
        private ZoneSelectionActionButtonViewModel? selectedActionButton;
        /// <summary>
        /// Re-queries RemoveButtonCommand, which is enabled only while a button is selected.
        /// </summary>
        public ZoneSelectionActionButtonViewModel? SelectedActionButton
        {
            get { return selectedActionButton; }
            set
            {
                if (selectedActionButton != value)
                {
                    selectedActionButton = value;
                    OnPropertyChanged(nameof(SelectedActionButton));
                    RemoveButtonCommand.InvalidateCanExecute();
                }

            }
        }

        public string? ZoneSelectionContainerFieldName
        {
            // Returns the list entry that matches the stored name, ignoring case. It returns null
            // when the stored name is blank or is not in the list, so the view shows no selection
            // in those cases.
            get => ExtractionFieldNamesList.FirstOrDefault(p => !string.IsNullOrWhiteSpace(Settings.ZoneSelectionContainerFieldName) && p.Equals(Settings.ZoneSelectionContainerFieldName, StringComparison.InvariantCultureIgnoreCase));
            set
            {
                // Compares against the raw stored value, so a value that differs only in case
                // still counts as a change.
                if (value != Settings.ZoneSelectionContainerFieldName)
                {
                    Settings.ZoneSelectionContainerFieldName = value;
                    OnPropertyChanged(nameof(ZoneSelectionContainerFieldName));
                }
            }
        }


        private RadObservableCollection<string>? extractionFieldNamesList;
        /// <summary>
        /// Built once, starting with an empty entry so that "no field" can be picked, followed by
        /// the document field names current at that moment. Later field edits do not update it.
        /// </summary>
        public RadObservableCollection<string> ExtractionFieldNamesList
        {
            get
            {
                if (extractionFieldNamesList == null)
                {
                    extractionFieldNamesList = new RadObservableCollection<string>();
                    extractionFieldNamesList.Add("");
                    extractionFieldNamesList.AddRange(DocumentFields.Select(p => p.Name));
                }
                return extractionFieldNamesList;
            }
        }

        /// <summary>
        /// Fills observableFieldsColl from the stored fields and from the workflow's extraction
        /// fields of the given type, and adds any new workflow fields to fieldsColl. Example:
        /// stored [Total, Old] and workflow fields [total, Vendor] give Total (applicable, matched
        /// ignoring case), Old (not applicable) and Vendor (new, applicable). Vendor is then
        /// appended to the stored list.
        /// </summary>
        private void GenerateFieldsCollection(List<ZoneSelectionField> fieldsColl, RadObservableCollection<ZoneSelectionFieldViewModel> observableFieldsColl, FieldTypes fieldType)
        {
            // Entries flagged IsDefaultSettings are removed from the stored list itself, not only
            // from the view.
            fieldsColl.RemoveAll(p => p.IsDefaultSettings);

            if (Parent != null)
            {
                // Walks up the parent chain to the nearest WorkflowViewModel. If none is found,
                // nothing is added at all.
                var wfExtraction = Parent;
                while (wfExtraction is not null and not WorkflowViewModel) wfExtraction = wfExtraction.Parent;

                if (wfExtraction != null)
                {
                    var workflow = (wfExtraction as WorkflowViewModel)!.Workflow;
                    // Only extraction activities with non-default settings are considered. An
                    // activity is kept only when HasEndPointActivity links it to the container of
                    // this profile's parent, and each settings object is taken once even when
                    // several activities share it.
                    var wfExtractionActivities = workflow.Activities.Where(p => p.ActivityType == ActivityTypes.Extraction && !p.ActivitySettings.IsDefault).ToList();
                    List<ExtractionSettings> extractionSettings = [];
                    foreach (var activityItem in wfExtractionActivities)
                        if (workflow.HasEndPointActivity(activityItem, (Parent as BaseProfileSelectViewModel)!.ActivityContainer)
                            && !extractionSettings.Contains(activityItem.ActivitySettings))
                            extractionSettings.Add((activityItem.ActivitySettings as ExtractionSettings)!);

                    // Field names are deduplicated across all the settings ignoring case, so the
                    // first extraction settings that define a name win.
                    var extractionFieldList = new List<IExtractionField>();
                    foreach (var wfExtractionSettings in extractionSettings)
                        foreach (var fExtraction in wfExtractionSettings.ExtractionFields.Where(p => p.FieldType == fieldType))
                            if (!extractionFieldList.Any(p => p.Name.Equals(fExtraction.Name, StringComparison.InvariantCultureIgnoreCase)))
                                extractionFieldList.Add(fExtraction);

                    foreach (var fieldsViewModel in fieldsColl)
                    {
                        // A matched workflow field is removed from the list, so whatever is left
                        // afterwards is the set of workflow fields that the profile does not store
                        // yet.
                        var extractionFieldIndex = extractionFieldList.FindIndex(p => p.Name.Equals(fieldsViewModel.Name, StringComparison.InvariantCultureIgnoreCase));
                        if (extractionFieldIndex > -1)
                        {
                            observableFieldsColl.Add(new ZoneSelectionFieldViewModel(fieldsViewModel, Settings, this) { IsApplicable = true });
                            extractionFieldList.RemoveAt(extractionFieldIndex);
                        }
                        else
                            observableFieldsColl.Add(new ZoneSelectionFieldViewModel(fieldsViewModel, Settings, this) { IsApplicable = false });

                    }
                    foreach (var fieldExtraction in extractionFieldList)
                        observableFieldsColl.Add(new ZoneSelectionFieldViewModel(new ZoneSelectionField() { Name = fieldExtraction.Name }, Settings, this) { IsApplicable = true });

                    // Writes newly discovered fields back into the profile, so after a read the
                    // stored list holds every field shown in the view.
                    foreach (var field in observableFieldsColl)
                        if (fieldsColl.FirstOrDefault(p => p.Name.Equals(field.Field.Name, StringComparison.InvariantCultureIgnoreCase)) == null)
                            fieldsColl.Add(field.Field);
                }
            }
            else
            {
                // Without a parent there is no workflow to check against, so every remaining
                // stored field is shown as applicable.
                foreach (var fieldsViewModel in fieldsColl.Where(p => !p.IsDefaultSettings))
                    observableFieldsColl.Add(new ZoneSelectionFieldViewModel(fieldsViewModel, Settings, this) { IsApplicable = true });

            }
        }

        public string BWListsPath
        {
            get
            {
                return Settings.BWListsPath;
            }
            set
            {
                // Case-insensitive comparison. A null stored path always counts as changed, so the
                // first assignment always stores the value and notifies.
                if (Settings.BWListsPath == null || !Settings.BWListsPath.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    Settings.BWListsPath = value;
                    OnPropertyChanged(nameof(BWListsPath));
                }
            }
        }

        /// <summary>
        /// This setter and the similar pass-through setters below have no equality check, so they
        /// store the value and raise the change notification on every assignment.
        /// </summary>
        public bool AllowBatchEditing
        {
            get { return Settings.AllowBatchEditing; }
            set
            {
                Settings.AllowBatchEditing = value;
                OnPropertyChanged(nameof(AllowBatchEditing));
            }
        }

        public bool IsStoreExtInfoUsers
        {
            get { return Settings.IsStoreExtInfoUsers; }
            set
            {
                Settings.IsStoreExtInfoUsers = value;
                OnPropertyChanged(nameof(IsStoreExtInfoUsers));
            }
        }

        public bool IsMergeZones
        {
            get { return Settings.IsMergeZones; }
            set
            {
                Settings.IsMergeZones = value;
                OnPropertyChanged(nameof(IsMergeZones));
            }
        }

        public bool IsTrainingMode
        {
            get { return Settings.IsTrainingMode; }
            set
            {
                Settings.IsTrainingMode = value;
                OnPropertyChanged(nameof(IsTrainingMode));
            }
        }

        public bool IsDocumentTaggingAutomated
        {
            get { return Settings.IsDocumentTaggingAutomated; }
            set
            {
                Settings.IsDocumentTaggingAutomated = value;
                OnPropertyChanged(nameof(IsDocumentTaggingAutomated));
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

        public MergeZonesLogic MergeZonesLogic
        {
            get { return Settings.MergeZonesLogic; }
            set
            {
                Settings.MergeZonesLogic = value;
                OnPropertyChanged(nameof(MergeZonesLogic));
            }
        }

        /// <summary>
        /// Value and description pairs for the enum, used as the item source of a selection list.
        /// The other static ...List properties work the same way for their own enums.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> MergeZonesLogicList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MergeZonesLogic>();
            }
        }

        public ZoneOverlapRestrictionLevels ZoneOverlapRestrictionLevel
        {
            get { return Settings.ZoneOverlapRestrictionLevel; }
            set
            {
                Settings.ZoneOverlapRestrictionLevel = value;
                OnPropertyChanged(nameof(ZoneOverlapRestrictionLevel));
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> ZoneOverlapRestrictionLevelsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ZoneOverlapRestrictionLevels>();
            }
        }

        public ValidConfidenceLevels ValidConfidenceLevel
        {
            get { return Settings.ValidConfidenceLevel; }
            set
            {
                Settings.ValidConfidenceLevel = value;
                OnPropertyChanged(nameof(ValidConfidenceLevel));
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> ValidConfidenceLevelsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidConfidenceLevels>();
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

        public static IEnumerable<KeyValuePair<string, string>> ExportQualityList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidationExportQuality>();
            }
        }

        public ValidationConfirmTypes ConfirmType
        {
            get { return Settings.ConfirmType; }
            set
            {
                Settings.ConfirmType = value;
                OnPropertyChanged(nameof(ConfirmType));
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> ConfirmTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidationConfirmTypes>();
            }
        }

        public BaseDataset SelectedDescriptionValueDictionary
        {
            get
            {
                // A null dictionary in the profile is shown as the "<None>" placeholder, which is
                // always the first entry of DictionariesList.
                if (Settings.DescriptionValueDictionary == null)
                    return DictionariesList.First();
                return Settings.DescriptionValueDictionary;
            }
            set
            {
                if (Settings.DescriptionValueDictionary != value)
                {
                    // Picking the placeholder stores null rather than the placeholder object. Any
                    // value that is not a Dictionary also ends up stored as null because of the as
                    // cast.
                    if (value.Name.Equals("<None>", StringComparison.InvariantCultureIgnoreCase))
                        Settings.DescriptionValueDictionary = null;
                    else
                        Settings.DescriptionValueDictionary = value as Dictionary;
                    OnPropertyChanged(nameof(SelectedDescriptionValueDictionary));
                }
            }
        }

        public BaseDataset SelectedDocumentTagValueDictionary
        {
            get
            {
                // Same placeholder mapping as SelectedDescriptionValueDictionary, applied to the
                // document tag dictionary.
                if (Settings.DocumentTagValueDictionary == null)
                    return DictionariesList.First();
                return Settings.DocumentTagValueDictionary;
            }
            set
            {
                if (Settings.DocumentTagValueDictionary != value)
                {
                    if (value.Name.Equals("<None>", StringComparison.InvariantCultureIgnoreCase))
                        Settings.DocumentTagValueDictionary = null;
                    else
                        Settings.DocumentTagValueDictionary = value as Dictionary;
                    OnPropertyChanged(nameof(SelectedDocumentTagValueDictionary));
                }
            }
        }

        private List<BaseDataset>? dictionariesList;
        /// <summary>
        /// Built once as a snapshot of DatabasesCollection.Dictionaries, with the "&lt;None&gt;"
        /// placeholder inserted at index 0. Dictionaries added later are not listed.
        /// </summary>
        public List<BaseDataset> DictionariesList
        {
            get
            {
                if (dictionariesList == null)
                {
                    dictionariesList = DatabasesCollection.Dictionaries.ToList<BaseDataset>();
                    dictionariesList.Insert(0, new Dictionary() { Name = "<None>" });
                }
                return dictionariesList;
            }
        }

        private DelegateCommand? browseBWListPathCommand;
        public DelegateCommand BrowseBWListPathCommand
        {
            get
            {
                if (browseBWListPathCommand == null)
                    browseBWListPathCommand = new DelegateCommand((p) => { BrowseBWListPath(); }, (p) => true);
                return browseBWListPathCommand;
            }
        }

        private DelegateCommand? editScriptCommand;
        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                    editScriptCommand = new DelegateCommand((p) => { EditScript(); }, (p) => MainSettings.IsAdvancedMode);
                return editScriptCommand;
            }
        }

        private void BrowseBWListPath()
        {
            var browseHandler = new BrowseHandler();
            // Starts the folder dialog in the current path only when that path exists. Otherwise
            // the dialog's own default directory is used.
            if (!string.IsNullOrWhiteSpace(BWListsPath))
                if (Directory.Exists(BWListsPath))
                    browseHandler.InitialDirectory = BWListsPath;
            if (browseHandler.FolderBrowserDialog())
                BWListsPath = browseHandler.SelectedLocation;
        }

        private ScriptEditorViewModel? ScriptEditorVm { get; set; }
        private void EditScript()
        {
            // Opens the editor on the profile's script of type "ZoneSelection", using
            // "SampleZoneSelection" as the template name, with the save-as and test buttons
            // hidden.
            var scriptDialogViewModel = new ScriptEditorDialogViewModel(ProfileName, "ZoneSelection", "SampleZoneSelection");
            scriptDialogViewModel.SaveAsVisibility = Visibility.Collapsed;
            scriptDialogViewModel.TestScriptVisibility = Visibility.Collapsed;
            var scriptDialog = new ScriptDialog()
            {
                DataContext = scriptDialogViewModel,
                Owner = Application.Current.Windows[0],
                WindowState = WindowState.Maximized
            };
            scriptDialog.ShowDialog();

            // The editor state is kept only when the dialog closes with a true result. Cancelling
            // drops it, so a later OnSaveAction writes nothing.
            if (scriptDialog.DialogResult.GetValueOrDefault())
                ScriptEditorVm = scriptDialogViewModel.ScriptEditorVm;
            else
                ScriptEditorVm = null;
        }

        /// <summary>
        /// Saves the script document kept by the last confirmed EditScript. It does nothing if the
        /// editor was never confirmed.
        /// </summary>
        public void OnSaveAction()
        {
            if (ScriptEditorVm != null)
            {
                CEScripting.Scripting.DocumentSave(ScriptEditorVm.Document);
            }
        }

        public void OnSaveAsAction(string oldName = "")
        {
            // A script still named "Disabled" is only renamed to the profile's name. Any other old
            // name is loaded and saved again under Settings.Name.
            if (oldName.Equals("Disabled", StringComparison.InvariantCultureIgnoreCase))
                CEScripting.Scripting.UpdateDocumentName("Disabled", Settings.Name);
            else
                CEScripting.Scripting.DocumentLoadAndSaveAs(oldName, "ZoneSelection", "SampleZoneSelection", Settings.Name, false);
        }


        public ProfileStringSelectViewModel ExtInfoExportViewModel { get; set; }

        /// <summary>
        /// Removes the selected field from the profile by name and then re-reads DocumentFields,
        /// which rebuilds the view from the workflow. A field that the workflow still extracts
        /// therefore comes back as a new entry.
        /// </summary>
        protected void ClearField()
        {
            if (SelectedDocumentField != null)
            {
                Settings.RemoveDocumentField(SelectedDocumentField.Name);
                OnPropertyChanged(nameof(DocumentFields));
            }
        }

        private DelegateCommand? removeFieldCommand;
        public DelegateCommand RemoveFieldCommand
        {
            get
            {
                // The command parameter, when it is a field view model, takes precedence over the
                // selection, but the command is only enabled while a field is selected.
                removeFieldCommand ??= new DelegateCommand((p) => { RemoveField(p as ZoneSelectionFieldViewModel); }, (p) => SelectedDocumentField != null);
                return removeFieldCommand;
            }
        }

        private void RemoveField(ZoneSelectionFieldViewModel? p)
        {
            // Same removal as ClearField, except that it targets the field passed in when there is
            // one.
            var f = p ?? SelectedDocumentField;
            if (f != null)
            {
                Settings.RemoveDocumentField(f.Name);
                OnPropertyChanged(nameof(DocumentFields));
            }
        }

        private DelegateCommand? moveUpFieldCommand;
        public DelegateCommand MoveUpFieldCommand
        {
            get
            {
                moveUpFieldCommand ??= new DelegateCommand((p) => { MoveUpField(p as ZoneSelectionFieldViewModel); }, (p) => SelectedDocumentField != null);
                return moveUpFieldCommand;
            }
        }

        private DelegateCommand? moveDownFieldCommand;
        public DelegateCommand MoveDownFieldCommand
        {
            get
            {
                moveDownFieldCommand ??= new DelegateCommand((p) => { MoveDownField(p as ZoneSelectionFieldViewModel); }, (p) => SelectedDocumentField != null);
                return moveDownFieldCommand;
            }
        }

        private void MoveUpField(ZoneSelectionFieldViewModel? p)
        {
            var f = p ?? SelectedDocumentField;
            // The DocumentFields getter rebuilds the collection here and again in the Move call
            // below. Its Move event then reaches Fields_CollectionChanged, which reorders
            // Settings.DocumentValFields to match. An index of 0 (already first) or -1 (not found)
            // leaves the order unchanged.
            var fIndex = DocumentFields.ToList().FindIndex(q => q.Name.Equals(f!.Name, StringComparison.InvariantCultureIgnoreCase));
            if (fIndex > 0)
                DocumentFields.Move(fIndex, fIndex - 1);
        }

        private void MoveDownField(ZoneSelectionFieldViewModel? p)
        {
            var f = p ?? SelectedDocumentField;
            var fIndex = DocumentFields.ToList().FindIndex(q => q.Name.Equals(f!.Name, StringComparison.InvariantCultureIgnoreCase));
            // If the name is not found, fIndex is -1 and nothing is moved.
            if (fIndex >= 0 && fIndex < DocumentFields.Count - 1)
                DocumentFields.Move(fIndex, fIndex + 1);
        }


        private DelegateCommand? addButtonCommand;
        public DelegateCommand AddButtonCommand
        {
            get
            {
                if (addButtonCommand == null)
                    addButtonCommand = new DelegateCommand((p) => { AddActionButton(); }, (p) => true);
                return addButtonCommand;
            }
        }

        private DelegateCommand? removeButtonCommand;
        public DelegateCommand RemoveButtonCommand
        {
            get
            {
                if (removeButtonCommand == null)
                    removeButtonCommand = new DelegateCommand((p) => { RemoveActionButton(); }, (p) => SelectedActionButton != null);
                return removeButtonCommand;
            }
        }

        /// <summary>
        /// Picks the first free name of the form NewButtonN, compared ignoring case. The
        /// post-increment tries "NewButton1" twice before "NewButton2", so with only NewButton1
        /// taken the loop runs twice and ends at NewButton2.
        /// </summary>
        protected internal void AddActionButton()
        {
            var btn = new ZoneSelectionActionButton();
            int i = 1;
            btn.Name = "NewButton1";
            btn.Text = "New Action";
            while (ActionButtons.Any(p => p.ButtonName.Equals(btn.Name, StringComparison.InvariantCultureIgnoreCase)))
                btn.Name = "NewButton" + i++;

            // Adding to ActionButtons goes through ActionButtons_CollectionChanged, which also
            // adds the button to Settings.ActionButtons.
            ActionButtons.Add(new ZoneSelectionActionButtonViewModel(btn, Settings, this));

        }

        /// <summary>
        /// Logs the removal, and the Remove event then takes the button out of
        /// Settings.ActionButtons as well.
        /// </summary>
        protected internal void RemoveActionButton()
        {
            MessageHandler.SendMessage(string.Format("Action button removed: {0}", SelectedActionButton!.Name));
            if (SelectedActionButton != null)
                ActionButtons.Remove(SelectedActionButton);
            OnPropertyChanged(nameof(ActionButtons));
        }

        public void ComposeContextMenuTags()
        {
            // Delegates to the base ComposeContextMenuFields with all four flags set to false.
            ComposeContextMenuFields(false, false, false, false);
        }

    }
}
