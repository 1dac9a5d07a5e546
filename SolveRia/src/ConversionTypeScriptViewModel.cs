/*
 * Lets the user choose, create, rename, edit and remove the conversion script of a convert
 * profile; the scripts live in the "Conversion" folder of the scripting layer. The script name
 * list is re-read from that folder on every read, and the chosen script is stored as a class name
 * in ScriptSettings. Commands are created lazily and enabled only in advanced mode, and after each
 * change the three selection-dependent commands are re-evaluated. Removal is allowed only when the
 * script is used at most once across all convert profiles.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using CEActFileConverter.Settings;
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;


namespace SolveRia
{
    public class ConversionTypeScriptViewModel : TypeSettingsViewModel
    {
        #region Members        
        /// <summary>
        /// A single collection instance is reused across refreshes, so bindings keep the same
        /// object.
        /// </summary>
        private RadObservableCollection<string> scriptNamesList;
        private DelegateCommand newScriptCommand;
        private DelegateCommand renameScriptCommand;
        private DelegateCommand removeScriptCommand;
        private DelegateCommand editScriptCommand;
        /// <summary>
        /// Folder passed to the scripting layer for listing, creating and editing scripts;
        /// DefaultName goes with it when a script is created or edited.
        /// </summary>
        string FolderName = "Conversion";
        string DefaultName = "SampleConversion";
        #endregion

        #region Constructors
        public ConversionTypeScriptViewModel(ScriptSettings settings, TreeViewItemViewModel parent) : base(settings, parent)
        {
        }
        #endregion

        #region Properties
        public ScriptSettings Settings
        {
            get
            {
                return BaseSettings as ScriptSettings;
            }
        }

        public int ScriptNameIndex
        {
            get
            {
                // No chosen script maps to -1, which a list selector shows as no selection.
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                {
                    return -1;
                }
                // Reading ScriptNamesList refreshes the field first. If the stored class is not in
                // the folder, FirstOrDefault yields null and IndexOf returns -1.
                return ScriptNamesList.IndexOf(scriptNamesList.FirstOrDefault(p => p.Equals(Settings.ScriptClass)));
            }
            set
            {
                // Negative indexes are ignored, and so is choosing the current script again. The
                // setter reads the cached field without refreshing it, so it relies on an earlier
                // read of ScriptNamesList.
                if (value > -1 && Settings.ScriptClass?.Equals(scriptNamesList[value]) != true)
                {
                    Settings.ScriptClass = scriptNamesList[value];
                    OnPropertyChanged(nameof(ScriptNameIndex));
                    RenameScriptCommand.InvalidateCanExecute();
                    EditScriptCommand.InvalidateCanExecute();
                    RemoveScriptCommand.InvalidateCanExecute();
                }
            }
        }

        public bool CanRemoveScript
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                {
                    return false;
                }

                // Requires the parent to be a ConvertSettingsViewModel.
                ConvertSettings currProfile = (Parent as ConvertSettingsViewModel).Settings;

                // Counts uses in this profile's specific settings plus its general settings, then
                // in every other convert profile, stopping once the total passes 1. Example: a
                // script used only in this profile's general settings gives 1 and may be removed;
                // a second use anywhere gives 2 and blocks removal.
                var count = 0;
                foreach (ConvertTypeSettings pat in currProfile.SpecificSettings)
                {
                    count += pat.HasScript(Settings.ScriptClass);
                }
                count += currProfile.GeneralSettings.HasScript(Settings.ScriptClass);
                var profileList = CEImport.Settings.ProfilesCollection.ConvertSettingsProfiles;

                foreach (ConvertSettings cs in profileList.Where(p => !p.Id.Equals(currProfile.Id)))
                {
                    foreach (ConvertTypeSettings pat in cs.SpecificSettings)
                    {
                        count += pat.HasScript(Settings.ScriptClass);
                    }
                    count += cs.GeneralSettings.HasScript(Settings.ScriptClass);

                    if (count > 1)
                    {
                        return false;
                    }
                }

                if (count > 1)
                {
                    return false;
                }
                return true;
            }
        }

        public RadObservableCollection<string> ScriptNamesList
        {
            get
            {
                if (scriptNamesList == null)
                {
                    scriptNamesList = new RadObservableCollection<string>();
                }

                // Notifications are suspended while the list is cleared and refilled, so bound
                // controls get one update instead of one per item.
                scriptNamesList.SuspendNotifications();
                scriptNamesList.Clear();
                Scripting.GetClassesFromFolder(FolderName).ForEach(p => scriptNamesList.Add(p));
                scriptNamesList.ResumeNotifications();
                return scriptNamesList;
            }
        }

        public DelegateCommand NewScriptCommand
        {
            get
            {
                if (newScriptCommand == null)
                {
                    // Creating a new script is allowed in advanced mode whether or not a script is
                    // chosen.
                    newScriptCommand = new DelegateCommand(p => NewScript(), p => MainSettings.IsAdvancedMode);
                }
                return newScriptCommand;
            }
        }

        public DelegateCommand RenameScriptCommand
        {
            get
            {
                if (renameScriptCommand == null)
                {
                    renameScriptCommand = new DelegateCommand(p => RenameScript(), p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass));
                }
                return renameScriptCommand;
            }
        }

        public DelegateCommand RemoveScriptCommand
        {
            get
            {
                if (removeScriptCommand == null)
                {
                    // CanRemoveScript walks every convert profile each time this predicate is
                    // evaluated.
                    removeScriptCommand = new DelegateCommand(p => RemoveScript(), p => MainSettings.IsAdvancedMode && CanRemoveScript);
                }
                return removeScriptCommand;
            }
        }

        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                {
                    editScriptCommand = new DelegateCommand(p => EditScript(), p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass));
                }
                return editScriptCommand;
            }
        }
        #endregion

        #region Methods
        private void NewScript()
        {
            // The dialog is owned by the application's first window and shown modally; nothing
            // happens unless it returns true.
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Create new script", "");
            ScriptNameDialog d = new ScriptNameDialog() { Owner = Application.Current.Windows[0], DataContext = vm };
            d.ShowDialog();
            if (d.DialogResult == true)
            {
                Scripting.DocumentLoadNoReturn(vm.ScriptName, FolderName, DefaultName);
                // The notice makes bindings re-read the list, which re-reads the folder and picks
                // up the new script before its index is looked up.
                OnPropertyChanged(nameof(ScriptNamesList));
                var scriptList = ScriptNamesList.ToList();
                // Selecting it stores the new class name on the settings and re-evaluates the
                // commands.
                ScriptNameIndex = scriptList.FindIndex(p => p.Equals(vm.ScriptName));
            }
        }

        private void RenameScript()
        {
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Rename Script", Settings.ScriptClass);
            ScriptNameDialog d = new ScriptNameDialog() { Owner = Application.Current.Windows[0], DataContext = vm };
            d.ShowDialog();

            // The old name is kept so that rule profiles can be rewired after the rename.
            String originName = Settings.ScriptClass;
            if (d.DialogResult == true)
            {
                Scripting.UpdateDocumentName(originName, vm.ScriptName);

                // The list read here already reflects the rename, so FindIndex locates the new
                // name.
                var scriptList = ScriptNamesList.ToList();
                ScriptNameIndex = -1;
                ScriptNameIndex = scriptList.FindIndex(p => p.Equals(vm.ScriptName));
            }

            // Rule profiles are rewired only when the rename was confirmed.
            if (d.DialogResult == true)
            foreach (var r in CEImport.Settings.ProfilesCollection.RuleProfiles)
            {
                (r as RuleSettings).Pattern.ReplaceScript(originName, vm.ScriptName);
            }
        }

        private void RemoveScript()
        {
            // Deletes the script document, then clears the stored class name so the predicates
            // that test it turn false.
            Scripting.DocumentRemove(Settings.ScriptClass);
            Settings.ScriptClass = null;
            ScriptNameIndex = -1;
            EditScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute();
            RemoveScriptCommand.InvalidateCanExecute();
            // Makes bound lists re-read the folder, so the removed script disappears.
            OnPropertyChanged(nameof(ScriptNamesList));
        }

        private void EditScript()
        {
            ScriptEditorDialogViewModel vm = new ScriptEditorDialogViewModel(Settings.ScriptClass, FolderName, DefaultName);
            // The editor opens maximized with its test-script area hidden.
            vm.TestScriptVisibility = System.Windows.Visibility.Collapsed;
            var wnd = new ScriptDialog();
            wnd.DataContext = vm;
            wnd.Owner = Application.Current.Windows[0];
            wnd.WindowState = System.Windows.WindowState.Maximized;
            wnd.ShowDialog();
            // Makes bindings re-read the folder after the editor closes, so they see it as it is
            // after editing.
            OnPropertyChanged(nameof(ScriptNamesList));
        }

        /// <summary>
        /// Lets callers outside this class re-query the command predicates when their inputs, such
        /// as advanced mode or script use in other profiles, change elsewhere.
        /// </summary>
        internal void RefreshView()
        {
            EditScriptCommand.InvalidateCanExecute();
            RemoveScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute();
        }
        #endregion
    }
}
