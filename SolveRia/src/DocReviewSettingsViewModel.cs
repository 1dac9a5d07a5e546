/*
 * Presents a document-review settings profile for editing and builds its list of review fields
 * from the surrounding workflow. Each read of Fields rebuilds the bound collection. Stored fields
 * flagged as default are dropped, and the code climbs the tree to the enclosing workflow to gather
 * document types from classification steps linked to this step. It then marks stored fields
 * applicable or not and appends new fields for unmatched types back into the settings list. Simple
 * properties pass straight through to the typed Settings and raise change notifications, while the
 * script region keeps the editor's result from EditScript until OnSaveAction saves it.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEScripting;
using CEScriptingUI.ViewModels;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class DocReviewSettingsViewModel : SettingsProfileViewModel, IScriptViewModel
    {
        #region Constructors
        public DocReviewSettingsViewModel(CECommon.Settings.SettingsProfile selectedProfile, CECommonUI.TreeViewItemViewModel parent) : base(selectedProfile, parent) { }
        #endregion
        
        /// <summary>
        /// Hides the base Settings with the typed profile; SelectedProfile must be a
        /// DocReviewSettings or the cast throws InvalidCastException.
        /// </summary>
        public new CEActDocReview.Settings.DocReviewSettings Settings
        {
            get { return (CEActDocReview.Settings.DocReviewSettings)SelectedProfile; }
            set { SelectedProfile = value; OnPropertyChanged("Settings"); }
        }

        #region Fields
        private RadObservableCollection<DocReviewFieldViewModel> fields;
        /// <summary>
        /// The getter is not a cached read: each access clears and regenerates the same collection
        /// instance and, through GenerateFieldsCollection, also edits Settings.DocReviewFields, so
        /// raising a change for Fields (as ClearField does) is what refreshes the list.
        /// </summary>
        public RadObservableCollection<DocReviewFieldViewModel> Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = new RadObservableCollection<DocReviewFieldViewModel>();
                }

                // Notifications are suspended while the list is emptied and refilled so bound
                // views get one refresh instead of one per added item.
                fields.SuspendNotifications();
                fields.Clear();
                GenerateFieldsCollection(Settings.DocReviewFields, fields);
                fields.ResumeNotifications();

                return fields;
            }
        }

        private DocReviewFieldViewModel selectedField;
        public DocReviewFieldViewModel SelectedField
        {
            get { return selectedField; }
            set
            {
                if (selectedField != value)
                {
                    selectedField = value;
                    OnPropertyChanged("SelectedField");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fills observableFieldsColl from fieldsColl and, when a workflow is found above this
        /// node, also adds fields into fieldsColl for document types it does not yet hold; with no
        /// Parent only the stored fields are shown, all as applicable.
        /// </summary>
        private void GenerateFieldsCollection(List<CEActDocReview.Settings.DocReviewField> fieldsColl, RadObservableCollection<DocReviewFieldViewModel> observableFieldsColl)
        {
            //remove all fields that are marked as default
            fieldsColl.RemoveAll(p => p.IsDefaultSettings);

            //have a a look at the doc types loaded from the classification activites and add any to our existing list 
            if (Parent != null)
            {
                //get to the workflow control
                TreeViewItemViewModel p = Parent;
                // Walks up the tree until a WorkflowViewModel is found; if none is found p ends as
                // null and nothing is added to either collection, although default fields have
                // already been removed from the settings list.
                while (p != null && !(p is WorkflowViewModel))
                {
                    p = p.Parent;
                }

                if (p != null)
                {
                    CEImport.Settings.Workflow wf = ((WorkflowViewModel)p).Workflow;
                    // Only classification steps whose settings are not a default profile are
                    // considered.
                    List<IActivityContainer> classificationActivities = wf.Activities.Where(p => p.ActivityType == CECommon.ActivityTypes.Classification && !p.ActivitySettings.IsDefault).ToList();
                    List<CEActClassification.Settings.ClassificationSettings> settingsList = new List<CEActClassification.Settings.ClassificationSettings>();
                    // The direct Parent is cast to BaseProfileSelectViewModel to get this step's
                    // activity container, and a classification step is kept only when
                    // wf.HasEndPointActivity returns true for it and that container.
                    foreach (IActivityContainer activity in classificationActivities)
                    {
                        //only if has end point
                        if (wf.HasEndPointActivity(activity, ((BaseProfileSelectViewModel)Parent).ActivityContainer))
                        {
                            // Several steps can share one settings profile; the Contains check
                            // keeps each profile once so its document types are read once.
                            if (!settingsList.Contains(activity.ActivitySettings))
                            {
                                settingsList.Add(activity.ActivitySettings as CEActClassification.Settings.ClassificationSettings);
                            }
                        }
                    }

                    //get distinct list of all used docs from the workflow classification settings
                    List<DocumentType> alldocs = new List<DocumentType>();
                    foreach (CEActClassification.Settings.ClassificationSettings s in settingsList)
                    {
                        foreach (DocumentType docType in s.DocumentTypesAll)
                        {
                            // Document types are deduplicated by FullDescription ignoring case,
                            // and the first one seen wins: "Invoice" in one profile and "INVOICE"
                            // in another give a single entry.
                            if (!alldocs.Any(p => p.FullDescription.Equals(docType.FullDescription, StringComparison.OrdinalIgnoreCase)))
                            {
                                alldocs.Add(docType);
                            }
                        }
                    }

                    // each field is applicable if it's a document type still defined in the classification settings
                    foreach (CEActDocReview.Settings.DocReviewField df in fieldsColl)
                    {
                        // Stored fields match document types by Name against FullDescription,
                        // ignoring case, and a matched type is removed from alldocs so what
                        // remains are types with no field yet. Example: stored fields A and B,
                        // workflow types A and C: A is applicable, B stays listed but not
                        // applicable, C is added below as a new field.
                        int docIndex = alldocs.FindIndex(p => p.FullDescription.Equals(df.Name, StringComparison.OrdinalIgnoreCase));
                        if (docIndex > -1)
                        {
                            observableFieldsColl.Add(new DocReviewFieldViewModel(df, Settings, this) { IsApplicable = true});
                            alldocs.RemoveAt(docIndex);
                        }
                        else
                        {
                            // Unmatched stored fields are kept rather than deleted, so their
                            // settings remain in the profile.
                            observableFieldsColl.Add(new DocReviewFieldViewModel(df, Settings, this) { IsApplicable = false });
                        }
                    }

                    //now add the rest of the docs
                    foreach (DocumentType doc in alldocs)
                    {
                        // A new field takes the type's description and Id; IsAssignable is true
                        // only when the type has no child DocumentTypes.
                        observableFieldsColl.Add(new DocReviewFieldViewModel(new CEActDocReview.Settings.DocReviewField() { Name = doc.FullDescription, Id = doc.Id, IsAssignable = !doc.DocumentTypes.Any() }, Settings, this) {  IsApplicable = true });
                    }

                    //if doctypes do not exist, add to existing list
                    foreach (DocReviewFieldViewModel f in observableFieldsColl)
                    {
                        // New fields are written back into the settings list, so the next read of
                        // Fields matches them as stored fields instead of creating them again;
                        // names are compared ignoring case.
                        if (fieldsColl.FirstOrDefault(p => p.Name.Equals(f.Field.Name, StringComparison.OrdinalIgnoreCase)) == null)
                        {
                            fieldsColl.Add(f.Field);
                        }
                    }
                }
            }
            else
            {
                //loop through all and add, they are applicable as we don not have any doc type list

                foreach (CEActDocReview.Settings.DocReviewField df in fieldsColl.Where(p => !p.IsDefaultSettings))
                {
                    // With no parent tree there is no document type list to check against, so each
                    // remaining stored field is shown as applicable.
                    observableFieldsColl.Add(new DocReviewFieldViewModel(df, Settings, this) { IsApplicable = true });
                }
            }
        }

        #endregion

        #region General Properties

        /// <summary>
        /// These properties read and write Settings directly and raise a change for their own name,
        /// so the profile object holds the current UI values.
        /// </summary>
        public bool AllowUnclassifiedDocuments
        {
            get { return Settings.AllowUnclassifiedDocuments; }
            set { Settings.AllowUnclassifiedDocuments = value; OnPropertyChanged("AllowUnclassifiedDocuments"); }
        }

        public bool IsTrainingOnlyMode
        {
            get { return Settings.IsTrainingOnlyMode; }
            set { Settings.IsTrainingOnlyMode = value; OnPropertyChanged("IsTrainingOnlyMode"); }
        }

        public string ProfileTag
        {
            get { return Settings.ProfileTag; }
            set { Settings.ProfileTag = value; OnPropertyChanged("ProfileTag"); }
        }

        public string ProfileTagExtra
        {
            get { return Settings.ProfileTagExtra; }
            set { Settings.ProfileTagExtra = value; OnPropertyChanged("ProfileTagExtra"); }
        }

        public string DocumentCaption1
        {
            get { return Settings.DocumentCaption1; }
            set { Settings.DocumentCaption1 = value; OnPropertyChanged("DocumentCaption1"); }
        }

        public string DocumentCaption2
        {
            get { return Settings.DocumentCaption2; }
            set { Settings.DocumentCaption2 = value; OnPropertyChanged("DocumentCaption2"); }
        }

        public string DocumentCaption3
        {
            get { return Settings.DocumentCaption3; }
            set { Settings.DocumentCaption3 = value; OnPropertyChanged("DocumentCaption3"); }
        }

        public CEActDocReview.Settings.CloseBatchDialogLogic CloseBatchDialogLogic
        {
            get { return Settings.CloseBatchDialogLogic; }
            set { Settings.CloseBatchDialogLogic = value; OnPropertyChanged("CloseBatchDialogLogic"); }
        }

        /// <summary>
        /// Value and description pairs for every CloseBatchDialogLogic member, built anew on each
        /// read for a selector to bind to.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> CloseBatchDialogLogicList
        {
            get { return CECommon.EnumHelper.GetAllValuesAndDescriptions<CEActDocReview.Settings.CloseBatchDialogLogic>(); }
        }

        public CEActDocReview.Settings.InvalidDocReviewActions InvalidDocReviewAction
        {
            get { return Settings.InvalidDocReviewAction; }
            // Also announces DocReviewModuleVisibility, which is derived from this value.
            set { Settings.InvalidDocReviewAction = value; OnPropertyChanged("InvalidDocReviewAction"); OnPropertyChanged("DocReviewModuleVisibility"); }
        }

        public IEnumerable<KeyValuePair<string, string>> InvalidDocReviewActionsList
        {
            get { return CECommon.EnumHelper.GetAllValuesAndDescriptions<CEActDocReview.Settings.InvalidDocReviewActions>(); }
        }

        public Visibility DocReviewModuleVisibility
        {
            get
            {
                // Visible only when InvalidDocReviewAction is the enum's default (numeric zero)
                // member; any other action collapses the section.
                if (InvalidDocReviewAction != default(CEActDocReview.Settings.InvalidDocReviewActions))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        #endregion

        #region Script
        /// <summary>
        /// Holds the editor from the last confirmed script dialog until OnSaveAction persists it;
        /// null means there is nothing to save.
        /// </summary>
        private CEScriptingUI.ViewModels.ScriptEditorViewModel ScriptEditorVm { get; set; }

        private DelegateCommand editScriptCommand;
        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                {
                    // Created once on first read; it can run only while
                    // MainSettings.IsAdvancedMode is true.
                    editScriptCommand = new DelegateCommand(p => EditScript(), p => MainSettings.IsAdvancedMode);
                }
                return editScriptCommand;
            }
        }

        /// <summary>
        /// Opens a modal, maximized script dialog owned by the application's first window, for this
        /// profile's name under "DocReview" with "SampleDocReview" as the sample, with save-as and
        /// test hidden.
        /// </summary>
        private void EditScript()
        {
            //launch the editor - fetch and open the current script if possible
            ScriptEditorDialogViewModel scriptEditorVm = new ScriptEditorDialogViewModel(ProfileName, "DocReview", "SampleDocReview");
            scriptEditorVm.SaveAsVisibility = Visibility.Collapsed;
            scriptEditorVm.TestScriptVisibility = Visibility.Collapsed;
            var dialog = new ScriptDialog() { DataContext = scriptEditorVm, Owner = Application.Current.Windows[0], WindowState = WindowState.Maximized };
            dialog.ShowDialog();
            // Only a confirmed dialog keeps the edited script; cancelling also drops any earlier
            // unsaved edit, so OnSaveAction then saves nothing.
            if (dialog.DialogResult == true)
            {
                ScriptEditorVm = scriptEditorVm.ScriptEditorVm;
            }
            else
            {
                ScriptEditorVm = null;
            }

        }

        /// <summary>
        /// Saves the script document held from a confirmed EditScript; when none is held it does
        /// nothing.
        /// </summary>
        public void OnSaveAction()
        {
            if (ScriptEditorVm != null)
            {
                Scripting.DocumentSave(ScriptEditorVm.Document);
            }
        }

        /// <summary>
        /// For the old name "Disabled" only the document's name is changed to Settings.Name; any
        /// other old name, including the default empty string, has its script loaded and saved
        /// under Settings.Name using the same "DocReview" and "SampleDocReview" arguments as the
        /// editor.
        /// </summary>
        public void OnSaveAsAction(string oldName = "")
        {
            //this only need to change the name in the base document
            if (oldName.Equals("Disabled"))
            {
                Scripting.UpdateDocumentName(oldName, Settings.Name);
                return;
            }

            //copy original profile to the new name
            Scripting.DocumentLoadAndSaveAs(oldName, "DocReview", "SampleDocReview", Settings.Name, false);
        }
        #endregion
        #region Field related
        /// <summary>
        /// Removes the selected field from the settings by name and raises Fields so the bound list
        /// is rebuilt; with no selection nothing happens.
        /// </summary>
        protected void ClearField()
        {
            if (SelectedField != null)
            {
                Settings.RemoveDocumentField(SelectedField.Name);
                OnPropertyChanged("Fields");
            }
        }
        #region Overrides

        public override void ComposeContextMenu()
        {
            this.ContextMenuItems.Clear();
            // Builds a single REMOVE item whose command id is routed back to RunContext; the flag
            // passed is whether a field is currently selected.
            this.ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_RemoveFIeld, RunContextCommand, SelectedField != null, "/SolveRia;component/Images/a.cancel.png"));
        }

        public void ComposeContextMenuTags()
        {
            // Delegates to the base menu builder with all four flags false.
            base.ComposeContextMenuFields(false, false, false, false);
        }

        protected override void RunContext(string param)
        {
            // Command ids are compared after upper-casing, so "remove" also clears the field; any
            // other id goes to the base handler.
            if (param.ToUpper() == "REMOVE")
            {
                ClearField();
                return;
            }
            base.RunContext(param);
        }
        #endregion
        #endregion
    }
}
