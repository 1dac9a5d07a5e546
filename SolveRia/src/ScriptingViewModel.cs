/*
 * Lists the scripting engine's assembly references and, for a chosen script type, the script
 * classes in that type's folder, each with a text naming the settings that use it. Setting
 * SelectedScriptType is the hub: it clears and refills ScriptsCollection by asking
 * CEScripting.Scripting for class names and scanning the matching settings profiles for uses of
 * each name. The commands open dialogs, call static CEScripting.Scripting methods, and then
 * refresh. Script actions reassign SelectedScriptType to itself to rebuild the list. Reference
 * actions raise a change for References, whose getter reloads the list on every read.
 */
using CECommon;
using CECommonUI;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia
{
    public class ScriptingViewModel : TreeViewHeaderViewModel
    {
        #region Private Members

        private CEBaseSettings settings;
        /// <summary>
        /// When false, the References getter hides entries whose path contains "\ref\" or "\v4.8\";
        /// the toggle in IsShowAllReferences makes the view re-read the list.
        /// </summary>
        private bool isShowAllReferences = false;
        /// <summary>
        /// Read by RemoveReferenceCommand's CanExecute and by RemoveReference, which removes the
        /// reference at this entry's Path.
        /// </summary>
        private AssemblyViewModel selectedReference;
        /// <summary>
        /// One instance is kept for the life of the view model; the References getter clears and
        /// refills it, so bindings keep the same collection object.
        /// </summary>
        private Telerik.Windows.Data.RadObservableCollection<AssemblyViewModel> references;
        /// <summary>
        /// Assigned as a field in the constructor, so the rebuild in the SelectedScriptType setter
        /// does not run at construction and ScriptsCollection stays empty until the setter is first
        /// used.
        /// </summary>
        private CEScripting.ScriptTypes selectedScriptType;
        private Telerik.Windows.Data.RadObservableCollection<ScriptItemViewModel> scriptsCollection;
        /// <summary>
        /// Drives the CanExecute of the edit, rename and remove script commands, and names the
        /// script those actions work on.
        /// </summary>
        private ScriptItemViewModel selectedScript;
        #endregion

        #region Constructor
        public ScriptingViewModel(CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(true, SolveRia.Properties.Resources.ScriptingView_Title, parent)
        {
            this.settings = settings;
            this.Icon = "/SolveRia;component/Images/a.script.png";
            // GlobalFunctions is the starting type; it is written to the field, not the property,
            // so no script list is loaded yet.
            selectedScriptType = CEScripting.ScriptTypes.GlobalFunctions;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Changing the flag also raises a change for References so bound views read the getter
        /// again and the filter is reapplied.
        /// </summary>
        public bool IsShowAllReferences
        {
            get
            {
                return isShowAllReferences;
            }
            set
            {
                isShowAllReferences = value;
                OnPropertyChanged(nameof(IsShowAllReferences));
                OnPropertyChanged(nameof(References));
            }
        }
        public AssemblyViewModel SelectedReference
        {
            get
            {
                return selectedReference;
            }
            set
            {
                selectedReference = value;
                OnPropertyChanged(nameof(SelectedReference));
                // RemoveReferenceCommand's CanExecute reads SelectedReference, so it must be
                // re-queried whenever the selection changes.
                RemoveReferenceCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Rebuilds the whole list from CEScripting.Scripting.GetAllReferences on every read, so
        /// raising PropertyChanged for References is how the other methods refresh it.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<AssemblyViewModel> References
        {
            get
            {
                // Initialize & empty container
                if (references == null)
                {
                    references = new Telerik.Windows.Data.RadObservableCollection<AssemblyViewModel>();
                }
                // Clearing first keeps repeated reads from stacking duplicate entries in the
                // reused collection.
                references.Clear();

                // Retrieve references
                List<CEScripting.AssemblyInfo> assemblyInfos = CEScripting.Scripting.GetAllReferences();

                // Add references to container
                foreach (CEScripting.AssemblyInfo info in assemblyInfos)
                {
                    // Filter framework references
                    if (IsShowAllReferences ||
                        (!info.Path.Contains("\\ref\\") &&
                        !info.Path.Contains("\\v4.8\\")))
                    {
                        // An entry is added when IsShowAllReferences is true, or when its path
                        // contains neither "\ref\" nor "\v4.8\"; the checks are case-sensitive, so
                        // a path with "\REF\" would still be shown.
                        references.Add(new AssemblyViewModel
                        {
                            Name = info.Name,
                            Path = info.Path,
                            Version = info.Version,
                            PublicKeyToken = info.PublicKeyToken
                        });
                    }
                }

                return references;
            }
        }
        /// <summary>
        /// Any assignment, even of the current value, rebuilds ScriptsCollection; NewScript,
        /// RenameScript and RemoveScript rely on this by assigning the field's own value back.
        /// </summary>
        public CEScripting.ScriptTypes SelectedScriptType
        {
            get
            {
                return selectedScriptType;
            }
            set
            {
                selectedScriptType = value;
                OnPropertyChanged(nameof(SelectedScriptType));

                // Notifications are held back while the list is cleared and refilled and are
                // resumed at the end of the setter, so the view sees one change instead of one per
                // item.
                ScriptsCollection.SuspendNotifications();
                ScriptsCollection.Clear();
                // Collects the LinkedTo text for one script name; each case that uses it resets it
                // to empty before scanning settings for the next name.
                string s = "";
                switch (selectedScriptType)
                {
                    // LinkedTo joins, with "; ", the names of every selection list locator whose
                    // AfterClassifyScript equals the script name, ignoring case.
                    case CEScripting.ScriptTypes.SelectionListClassification:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("SelectionListClassification"))
                        {
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = string.Join("; ",
                                    VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators
                                    .OfType<VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator>()
                                    .Where(l => string.Equals(l.AfterClassifyScript, name, StringComparison.OrdinalIgnoreCase))
                                    .Select(l => l.Name))
                            });
                        }
                        break;
                    case CEScripting.ScriptTypes.FlowConditions:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("FlowConditions"))
                        {
                            s = "";
                            foreach (CEImport.Settings.Workflow wf in CEImport.Settings.ProfilesCollection.WorkflowProfiles)
                            {
                                foreach (CECommon.Interfaces.IActivityContainer activity in wf.Activities)
                                {
                                    // Only whether HasScriptCnt is above zero matters, not the
                                    // count. The first match adds no separator and later ones are
                                    // prefixed with "; ", so a workflow "W1" whose activities "A"
                                    // and "B" both use the script gives "[W1]A; [W1]B".
                                    s += activity.HasScriptCnt(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + wf.Name + "]" + activity.Name : "";
                                }
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    case CEScripting.ScriptTypes.ActivityConditions:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("ActivityConditions"))
                        {
                            s = "";
                            foreach (CEImport.Settings.Workflow wf in CEImport.Settings.ProfilesCollection.WorkflowProfiles)
                            {
                                foreach (CECommon.Interfaces.IActivityContainer activity in wf.Activities)
                                {
                                    s += activity.HasScriptCnt(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + wf.Name + "]" + activity.Name : "";
                                }
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    // File import scripts are matched against accounts in
                    // CEBaseSettings.AccountList, and each match adds only "[account name]".
                    case CEScripting.ScriptTypes.FileImport:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("FileImport"))
                        {
                            s = "";
                            foreach (CEImport.Settings.BaseAccountSettings account in CEImport.Settings.CEBaseSettings.AccountList)
                            {
                                s += account.HasScriptCnt(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + account.Name + "]" : "";
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    // Conversion scripts are looked up in every convert profile's specific
                    // settings and then in its general settings.
                    case CEScripting.ScriptTypes.Conversion:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("Conversion"))
                        {
                            s = "";
                            foreach (CEActFileConverter.Settings.ConvertSettings conv in CEImport.Settings.ProfilesCollection.ConvertSettingsProfiles)
                            {
                                foreach (CEActFileConverter.Settings.ConvertTypeSettings spCon in conv.SpecificSettings)
                                {
                                    // For a profile "P" whose PDF-format specific settings and
                                    // general settings both use the script, this adds
                                    // "[P]Specific[PDF]" and then "[P]General".
                                    s += spCon.HasScript(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + conv.Name + "]" + "Specific[" + spCon.FileFormat.ToString() + "]" : "";
                                }
                                s += conv.GeneralSettings.HasScript(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + conv.Name + "]" + "General" : "";
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    // Classification scripts are matched against every pattern of every
                    // classification profile, and each match adds "[profile name]" followed by the
                    // pattern's type string.
                    case CEScripting.ScriptTypes.Classification:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("Classification"))
                        {
                            s = "";
                            foreach (CEActClassification.Settings.ClassificationSettings cl in CEImport.Settings.ProfilesCollection.ClassificationSettingsProfiles)
                            {
                                foreach (CEActClassification.Settings.ClassificationPattern pat in cl.Patterns)
                                {
                                    s += pat.HasScript(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + "[" + cl.Name + "]" + pat.PatternTypeString : "";
                                }
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    // Global functions get no LinkedTo at all, so it stays null and
                    // RemoveScriptCommand's empty check lets any of them be removed.
                    case CEScripting.ScriptTypes.GlobalFunctions:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("GlobalFunctions"))
                        {
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                            });
                        }
                        break;
                    // Rule pattern matches add the rule's name with no brackets, checked once per
                    // rule profile through its Pattern.
                    case CEScripting.ScriptTypes.RulePatterns:
                        foreach (string name in CEScripting.Scripting.GetClassesFromFolder("RulePatterns"))
                        {
                            s = "";
                            foreach (CEImport.Settings.RuleSettings rl in CEImport.Settings.ProfilesCollection.RuleProfiles)
                            {
                                s += rl.Pattern.HasScriptCnt(name) > 0 ? (string.IsNullOrEmpty(s) ? "" : "; ") + rl.Name : "";
                            }
                            ScriptsCollection.Add(new ScriptItemViewModel
                            {
                                Name = name,
                                LinkedTo = s
                            });
                        }
                        break;
                    // Any ScriptTypes value without a case above stops the rebuild with an
                    // exception.
                    default:
                        throw new Exception("Unhandled script type: " + selectedScriptType.ToString());
                }
                ScriptsCollection.ResumeNotifications();
            }
        }
        /// <summary>
        /// Keeps only the pairs whose Value equals the name of one of the eight script types the
        /// SelectedScriptType setter handles, so the type picker cannot offer a type that would
        /// reach the setter's exception.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ScriptTypesList
        {
            get
            {
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<CEScripting.ScriptTypes>()
                    .Where(p => p.Value.Equals(CEScripting.ScriptTypes.SelectionListClassification.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.FlowConditions.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.ActivityConditions.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.Conversion.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.Classification.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.GlobalFunctions.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.FileImport.ToString()) ||
                        p.Value.Equals(CEScripting.ScriptTypes.RulePatterns.ToString()));
            }
        }

        /// <summary>
        /// Created lazily and never replaced, so views bound to it need no change notification for
        /// the property itself; contents change through Clear and Add.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<ScriptItemViewModel> ScriptsCollection
        {
            get
            {
                if (scriptsCollection == null)
                {
                    scriptsCollection = new Telerik.Windows.Data.RadObservableCollection<ScriptItemViewModel>();
                }

                return scriptsCollection;
            }
        }

        public ScriptItemViewModel SelectedScript
        {
            get
            {
                return selectedScript;
            }
            set
            {
                // Assigning the same item again does nothing; a real change re-queries the three
                // commands whose CanExecute reads SelectedScript.
                if (selectedScript != value)
                {
                    selectedScript = value;
                    OnPropertyChanged(nameof(SelectedScript));
                    EditScriptCommand.InvalidateCanExecute();
                    RenameScriptCommand.InvalidateCanExecute();
                    RemoveScriptCommand.InvalidateCanExecute();
                }
            }
        }
        #endregion

        #region Commands
        Telerik.Windows.Controls.DelegateCommand defaultReferenceCommand;
        /// <summary>
        /// Always enabled; the confirmation prompt inside SetDefaultReferencePaths is the only
        /// gate.
        /// </summary>
        public Telerik.Windows.Controls.DelegateCommand DefaultReferenceCommand
        {
            get
            {
                if (defaultReferenceCommand == null)
                {
                    defaultReferenceCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        SetDefaultReferencePaths();
                    }, (p) =>
                    {
                        return true;
                    });
                }
                return defaultReferenceCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand addGlobalReferenceCommand;
        public Telerik.Windows.Controls.DelegateCommand AddGlobalReferenceCommand
        {
            get
            {
                if (addGlobalReferenceCommand == null)
                {
                    addGlobalReferenceCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        AddGlobalReference();
                    }, (p) =>
                    {
                        return true;
                    });
                }
                return addGlobalReferenceCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand addLocalReferenceCommand;
        public Telerik.Windows.Controls.DelegateCommand AddLocalReferenceCommand
        {
            get
            {
                if (addLocalReferenceCommand == null)
                {
                    addLocalReferenceCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        AddLocalReference();
                    }, (p) =>
                    {
                        return true;
                    });
                }
                return addLocalReferenceCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand removeReferenceCommand;
        public Telerik.Windows.Controls.DelegateCommand RemoveReferenceCommand
        {
            get
            {
                if (removeReferenceCommand == null)
                {
                    removeReferenceCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        RemoveReference();
                    }, (p) =>
                    {
                        // Enabled only while a reference is selected, which RemoveReference
                        // depends on because it reads SelectedReference.Path without a null check.
                        return SelectedReference != null;
                    });
                }
                return removeReferenceCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand newScriptCommand;
        public Telerik.Windows.Controls.DelegateCommand NewScriptCommand
        {
            get
            {
                if (newScriptCommand == null)
                {
                    newScriptCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        NewScript();
                    }, (p) =>
                    {
                        // Creating scripts requires MainSettings.IsAdvancedMode, whatever the
                        // selection.
                        return MainSettings.IsAdvancedMode;
                    });
                }
                return newScriptCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand renameScriptCommand;
        public Telerik.Windows.Controls.DelegateCommand RenameScriptCommand
        {
            get
            {
                if (renameScriptCommand == null)
                {
                    renameScriptCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        RenameScript();
                    }, (p) =>
                    {
                        // Rename needs advanced mode and a selected script, since RenameScript
                        // reads SelectedScript.Name straight away.
                        return MainSettings.IsAdvancedMode && SelectedScript != null;
                    });
                }
                return renameScriptCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand removeScriptCommand;
        public Telerik.Windows.Controls.DelegateCommand RemoveScriptCommand
        {
            get
            {
                if (removeScriptCommand == null)
                {
                    removeScriptCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        RemoveScript();
                    }, (p) =>
                    {
                        // A script can be removed only when its LinkedTo is null or empty, that
                        // is, when the last rebuild found no setting that uses it.
                        return MainSettings.IsAdvancedMode && SelectedScript != null && string.IsNullOrEmpty(SelectedScript.LinkedTo);
                    });
                }
                return removeScriptCommand;
            }
        }
        Telerik.Windows.Controls.DelegateCommand editScriptCommand;
        public Telerik.Windows.Controls.DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                {
                    editScriptCommand = new Telerik.Windows.Controls.DelegateCommand((p) =>
                    {
                        EditScript();
                    }, (p) =>
                    {
                        // Editing needs advanced mode and a selection because EditScript passes
                        // SelectedScript.Name to the editor.
                        return MainSettings.IsAdvancedMode && SelectedScript != null;
                    });
                }
                return editScriptCommand;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Asks for a name in a modal dialog owned by the application's first window; on OK it
        /// picks the folder and template for the current script type, creates the script through
        /// CEScripting.Scripting.DocumentLoadNoReturn, and rebuilds the list. A cancelled or closed
        /// dialog leaves DialogResult false or null, and nothing is created.
        /// </summary>
        private void NewScript()
        {
            ScriptNameDialogViewModel viewmodel = new ScriptNameDialogViewModel(SolveRia.Properties.Resources.ScriptingView_NewScript_Title, "");
            ScriptNameDialog window = new ScriptNameDialog() { Owner = System.Windows.Application.Current.Windows[0], DataContext = viewmodel };
            window.ShowDialog();
            if (window.DialogResult.GetValueOrDefault())
            {
                string sFolder = "";
                string sTemplate = "";
                // Each type maps to the same folder name the SelectedScriptType setter scans, so
                // the new script appears in the list rebuilt below.
                switch (SelectedScriptType)
                {
                    case CEScripting.ScriptTypes.SelectionListClassification:
                        sFolder = "SelectionListClassification";
                        sTemplate = "SampleSelectionListClassify";
                        break;
                    case CEScripting.ScriptTypes.FlowConditions:
                        sFolder = "FlowConditions";
                        sTemplate = "SampleFlowCondition";
                        break;
                    case CEScripting.ScriptTypes.ActivityConditions:
                        sFolder = "ActivityConditions";
                        sTemplate = "SampleActivityCondition";
                        break;
                    case CEScripting.ScriptTypes.FileImport:
                        sFolder = "FileImport";
                        sTemplate = "SampleFileImport";
                        break;
                    case CEScripting.ScriptTypes.Conversion:
                        sFolder = "Conversion";
                        sTemplate = "SampleConversion";
                        break;
                    case CEScripting.ScriptTypes.Classification:
                        sFolder = "Classification";
                        sTemplate = "SampleClassification";
                        break;
                    case CEScripting.ScriptTypes.GlobalFunctions:
                        sFolder = "GlobalFunctions";
                        sTemplate = "SampleGlobal";
                        break;
                    case CEScripting.ScriptTypes.RulePatterns:
                        sFolder = "RulePatterns";
                        sTemplate = "SampleRulePattern";
                        break;
                }
                CEScripting.Scripting.DocumentLoadNoReturn(viewmodel.ScriptName, sFolder, sTemplate);
                // Self-assignment re-runs the setter so the new class is listed with its links.
                SelectedScriptType = this.selectedScriptType;
            }
        }

        /// <summary>
        /// Renames the selected script's document and then rewrites every setting of the current
        /// type that refers to the old name, so LinkedTo entries still match after the list is
        /// rebuilt.
        /// </summary>
        private void RenameScript()
        {
            ScriptNameDialogViewModel viewmodel = new ScriptNameDialogViewModel("Rename Script", SelectedScript.Name);
            ScriptNameDialog window = new ScriptNameDialog() { Owner = System.Windows.Application.Current.Windows[0], DataContext = viewmodel };
            window.ShowDialog();
            // The old name is kept so it can be used both for the document rename and for finding
            // references in settings.
            string oldName = SelectedScript.Name;
            if (window.DialogResult.GetValueOrDefault())
            {
                CEScripting.Scripting.UpdateDocumentName(oldName, viewmodel.ScriptName);
            }
            if (window.DialogResult.GetValueOrDefault())
            {
                // There is no GlobalFunctions case here, so renaming a global function changes
                // only the document, matching the setter, which records no links for that type.
                switch (SelectedScriptType)
                {
                    case CEScripting.ScriptTypes.SelectionListClassification:
                        // Matching ignores case, the same rule the setter uses to build LinkedTo
                        // for this type, so every locator shown as linked is updated.
                        foreach (VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator locator in VeltaRio.Settings.LocatorsCollection.SelectionListModelLocators.OfType<VeltaRio.Settings.ExtractionTypes.SelectionListModelLocator>())
                        {
                            if (string.Equals(locator.AfterClassifyScript, oldName, StringComparison.OrdinalIgnoreCase))
                            {
                                locator.AfterClassifyScript = viewmodel.ScriptName;
                            }
                        }
                        break;
                    case CEScripting.ScriptTypes.FlowConditions:
                        // Every activity of every workflow is asked to replace the name; the cast
                        // to Workflow throws InvalidCastException if a workflow profile is of
                        // another type.
                        foreach (CECommon.Settings.SettingsProfile prof in CEImport.Settings.ProfilesCollection.WorkflowProfiles)
                        {
                            foreach (CECommon.Interfaces.IActivityContainer act in ((CEImport.Settings.Workflow)prof).Activities)
                            {
                                act.ReplaceScript(oldName, viewmodel.ScriptName);
                            }
                        }
                        break;
                    // Activity conditions are updated the same way as flow conditions, across all
                    // workflow activities.
                    case CEScripting.ScriptTypes.ActivityConditions:
                        foreach (CECommon.Settings.SettingsProfile prof in CEImport.Settings.ProfilesCollection.WorkflowProfiles)
                        {
                            foreach (CECommon.Interfaces.IActivityContainer act in ((CEImport.Settings.Workflow)prof).Activities)
                            {
                                act.ReplaceScript(oldName, viewmodel.ScriptName);
                            }
                        }
                        break;
                    case CEScripting.ScriptTypes.Classification:
                        foreach (CECommon.Settings.SettingsProfile prof in CEImport.Settings.ProfilesCollection.ClassificationSettingsProfiles)
                        {
                            // Each profile is cast to ClassificationSettings, and every pattern in
                            // it is asked to replace the name.
                            foreach (CEActClassification.Settings.ClassificationPattern pat in ((CEActClassification.Settings.ClassificationSettings)prof).Patterns)
                            {
                                pat.ReplaceScript(oldName, viewmodel.ScriptName);
                            }
                        }
                        break;
                    case CEScripting.ScriptTypes.FileImport:
                        foreach (CEImport.Settings.BaseAccountSettings account in CEImport.Settings.CEBaseSettings.AccountList)
                        {
                            account.ReplaceScript(oldName, viewmodel.ScriptName);
                        }
                        break;
                    case CEScripting.ScriptTypes.Conversion:
                        foreach (CEActFileConverter.Settings.ConvertSettings conv in CEImport.Settings.ProfilesCollection.ConvertSettingsProfiles)
                        {
                            // General settings are updated before the specific settings, covering
                            // both places the setter scans for Conversion links.
                            conv.GeneralSettings.ReplaceScript(oldName, viewmodel.ScriptName);
                            foreach (CEActFileConverter.Settings.ConvertTypeSettings spConv in conv.SpecificSettings)
                            {
                                spConv.ReplaceScript(oldName, viewmodel.ScriptName);
                            }
                        }
                        break;
                    case CEScripting.ScriptTypes.RulePatterns:
                        foreach (CECommon.Settings.SettingsProfile prof in CEImport.Settings.ProfilesCollection.RuleProfiles)
                        {
                            ((CEImport.Settings.RuleSettings)prof).Pattern.ReplaceScript(oldName, viewmodel.ScriptName);
                        }
                        break;
                }
                // Rebuilds the list so the renamed class and its refreshed links are shown.
                SelectedScriptType = this.selectedScriptType;
            }
        }

        /// <summary>
        /// Deletes the selected script's document without a prompt; the command's CanExecute allows
        /// this only for a selected script with no links.
        /// </summary>
        private void RemoveScript()
        {
            CEScripting.Scripting.DocumentRemove(SelectedScript.Name);
            // Clearing the selection keeps the commands from acting on an item that the rebuild
            // below removes.
            SelectedScript = null;
            EditScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute(); 
            RemoveScriptCommand.InvalidateCanExecute();
            // Self-assignment rebuilds the list without the removed class.
            SelectedScriptType = this.selectedScriptType;
        }

        /// <summary>
        /// Opens the script editor maximized and modal for the selected script, passing the same
        /// folder and template that NewScript uses for the current type; the script list is not
        /// rebuilt afterwards.
        /// </summary>
        private void EditScript()
        {
            string sFolder = "";
            string sTemplate = "";
            switch (SelectedScriptType)
            {
                case CEScripting.ScriptTypes.SelectionListClassification:
                    sFolder = "SelectionListClassification";
                    sTemplate = "SampleSelectionListClassify";
                    break;
                case CEScripting.ScriptTypes.FlowConditions:
                    sFolder = "FlowConditions";
                    sTemplate = "SampleFlowCondition";
                    break;
                case CEScripting.ScriptTypes.ActivityConditions:
                    sFolder = "ActivityConditions";
                    sTemplate = "SampleActivityCondition";
                    break;
                case CEScripting.ScriptTypes.FileImport:
                    sFolder = "FileImport";
                    sTemplate = "SampleFileImport";
                    break;
                case CEScripting.ScriptTypes.Conversion:
                    sFolder = "Conversion";
                    sTemplate = "SampleConversion";
                    break;
                case CEScripting.ScriptTypes.Classification:
                    sFolder = "Classification";
                    sTemplate = "SampleClassification";
                    break;
                case CEScripting.ScriptTypes.GlobalFunctions:
                    sFolder = "GlobalFunctions";
                    sTemplate = "SampleGlobal";
                    break;
                case CEScripting.ScriptTypes.RulePatterns:
                    sFolder = "RulePatterns";
                    sTemplate = "SampleRulePattern";
                    break;
            }
            ScriptEditorDialogViewModel viewmodel = new ScriptEditorDialogViewModel(SelectedScript.Name, sFolder, sTemplate)
            {
                TestScriptVisibility = System.Windows.Visibility.Collapsed
            };
            ScriptDialog dlg = new ScriptDialog() { DataContext = viewmodel, Owner = System.Windows.Application.Current.Windows[0], WindowState = System.Windows.WindowState.Maximized };
            dlg.ShowDialog();
        }

        /// <summary>
        /// After the user confirms, shows the assembly picker and adds the chosen assembly's path
        /// as a reference. References is re-read afterwards whatever the answers were, so the list
        /// always reflects the engine's current state.
        /// </summary>
        private void AddGlobalReference()
        {
            if (MessageHandler.SendConfirm("Add reference", "Adding a reference will save and reload the scripting solution. Are you sure you want to continue?"))
            {
                AssembliesDialogViewModel viewmodel = new AssembliesDialogViewModel();
                AssembliesDialog window = new AssembliesDialog() { Owner = System.Windows.Application.Current.Windows[0], DataContext = viewmodel };
                window.ShowDialog();
                // Both an OK result and a chosen assembly are needed; closing the dialog or
                // confirming with nothing picked adds nothing.
                if (window.DialogResult.GetValueOrDefault() && viewmodel.SelectedAssembly != null)
                {
                    CEScripting.Scripting.AddReference(viewmodel.SelectedAssembly.Path);
                }
            }

            OnPropertyChanged(nameof(References));
        }

        /// <summary>
        /// After the user confirms, lets them browse for a .dll or .exe file and adds the chosen
        /// path as a reference; References is re-read in every case.
        /// </summary>
        private void AddLocalReference()
        {
            if (MessageHandler.SendConfirm("Add reference", "Adding a reference will save and reload the scripting solution. Are you sure you want to continue?"))
            {
                BrowseHandler browseHandler = new BrowseHandler();
                browseHandler.DefaultExtension = ".dll";
                browseHandler.DefaultFilter = "Assemblies (.dll .exe)|*.dll;*.exe";
                if (browseHandler.OpenFileDialog())
                {
                    CEScripting.Scripting.AddReference(browseHandler.SelectedLocation);
                }
            }

            OnPropertyChanged(nameof(References));
        }

        /// <summary>
        /// After the user confirms, resets the reference paths through
        /// CEScripting.Scripting.DefaultReferencePaths, then re-reads References whether or not
        /// anything changed.
        /// </summary>
        private void SetDefaultReferencePaths()
        {
            if (MessageHandler.SendConfirm("Default reference path", "Defaulting reference path will save and reload the scripting solution. Are you sure you want to continue?"))
            {
                CEScripting.Scripting.DefaultReferencePaths();
            }

            OnPropertyChanged(nameof(References));
        }

        /// <summary>
        /// Removes the selected reference by path with no prompt and then reloads the list; it
        /// relies on the command's CanExecute for a non-null SelectedReference.
        /// </summary>
        private void RemoveReference()
        {
            CEScripting.Scripting.RemoveReference(SelectedReference.Path);
            OnPropertyChanged(nameof(References));
        }
        #endregion
    }

    /// <summary>
    /// One row of the script list: the class name and a "; "-joined text of the settings that use
    /// it. It raises no change notifications, so the view model refreshes rows by rebuilding the
    /// list rather than editing items.
    /// </summary>
    public class ScriptItemViewModel
    {
        string name;
        string linkedTo;

        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Null for global functions, empty for other types when no setting uses the script, which
        /// is what lets RemoveScriptCommand enable removal.
        /// </summary>
        public string LinkedTo { get { return linkedTo; } set { linkedTo = value; } }
    }
}
