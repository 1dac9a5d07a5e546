/*
 * Binds a script-decided process type to its script class and manages the scripts of FolderName
 * through Scripting. New, rename, remove and edit each go through a dialog or a Scripting call,
 * then raise ScriptNamesList so the names are read from the folder again. Setting ScriptClass
 * re-evaluates the edit, rename and remove commands, because each needs a class to be chosen. All
 * four commands run only in advanced mode.
 */
using CECommon.Settings;
using CECommonUI;
using CEScripting;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Editor of a process type that a script class decides: the class name, from the scripts of
    /// FolderName (a new one starts from DefaultName).
    /// </summary>
    public class ActivityProcessTypeScriptViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Each command is created on its first read and kept.
        /// </summary>
        private DelegateCommand newScriptCommand;
        private DelegateCommand renameScriptCommand;
        private DelegateCommand removeScriptCommand;
        private DelegateCommand editScriptCommand;

        public ActivityProcessTypeScriptViewModel(TreeViewItemViewModel parent, ActivityProcessTypeScript type, string folderName, string defaultName) : base(parent, false)
        {
            Settings = type;
            FolderName = folderName;
            DefaultName = defaultName;
        }

        public ActivityProcessTypeScript Settings { get; }

        public string FolderName { get; }

        public string DefaultName { get; }

        public string ScriptClass
        {
            get { return Settings.ScriptClass; }
            set
            {
                Settings.ScriptClass = value;
                OnPropertyChanged("ScriptClass");
                // These commands' CanExecute depends on ScriptClass, so bound buttons would keep a
                // stale enabled state without these calls.
                EditScriptCommand.InvalidateCanExecute();
                RenameScriptCommand.InvalidateCanExecute();
                RemoveScriptCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Built fresh from the folder on each read; raising this property's change notice is what
        /// refreshes the list after a script is created, renamed, removed or edited.
        /// </summary>
        public RadObservableCollection<string> ScriptNamesList
        {
            get
            {
                RadObservableCollection<string> names = new RadObservableCollection<string>();
                Scripting.GetClassesFromFolder(FolderName).ForEach(p => names.Add(p));
                return names;
            }
        }

        /// <summary>
        /// A script can be removed when it is chosen; editors whose scripts other settings share
        /// check those too.
        /// </summary>
        public virtual bool CanRemoveScript
        {
            get { return !string.IsNullOrWhiteSpace(Settings.ScriptClass); }
        }

        public DelegateCommand NewScriptCommand
        {
            get { return newScriptCommand ??= new DelegateCommand(p => NewScript(), p => MainSettings.IsAdvancedMode); }
        }

        public DelegateCommand RenameScriptCommand
        {
            get { return renameScriptCommand ??= new DelegateCommand(p => RenameScript(), p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass)); }
        }

        public DelegateCommand RemoveScriptCommand
        {
            get { return removeScriptCommand ??= new DelegateCommand(p => RemoveScript(), p => MainSettings.IsAdvancedMode && CanRemoveScript); }
        }

        public DelegateCommand EditScriptCommand
        {
            get { return editScriptCommand ??= new DelegateCommand(p => EditScript(), p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass)); }
        }

        private void NewScript()
        {
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Create new script", "");
            // The first open window is the owner; ShowDialog returns true only when the dialog is
            // confirmed.
            if (new ScriptNameDialog { Owner = Application.Current.Windows[0], DataContext = vm }.ShowDialog() == true)
            {
                // Creates the script first, then refreshes the list before selecting it, so the
                // new name is already among the choices when ScriptClass is set.
                Scripting.DocumentLoadNoReturn(vm.ScriptName, FolderName, DefaultName);
                OnPropertyChanged(nameof(ScriptNamesList));
                ScriptClass = vm.ScriptName;
            }
        }

        private void RenameScript()
        {
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Rename Script", Settings.ScriptClass);
            if (new ScriptNameDialog { Owner = Application.Current.Windows[0], DataContext = vm }.ShowDialog() == true)
            {
                // Renames under the current class name; ScriptClass changes only afterwards,
                // because Settings.ScriptClass must still hold the old name for this call.
                Scripting.UpdateDocumentName(Settings.ScriptClass, vm.ScriptName);
                OnPropertyChanged(nameof(ScriptNamesList));
                ScriptClass = vm.ScriptName;
            }
        }

        private void RemoveScript()
        {
            // Removes the script while Settings.ScriptClass still holds its name; clearing
            // ScriptClass then disables the edit, rename and remove commands.
            Scripting.DocumentRemove(Settings.ScriptClass);
            ScriptClass = null;
            OnPropertyChanged(nameof(ScriptNamesList));
        }

        private void EditScript()
        {
            // The test button is hidden in this editor. The maximized dialog blocks until it is
            // closed, and then the script names are read again.
            ScriptEditorDialogViewModel vm = new ScriptEditorDialogViewModel(Settings.ScriptClass, FolderName, DefaultName) { TestScriptVisibility = Visibility.Collapsed };
            new ScriptDialog { DataContext = vm, Owner = Application.Current.Windows[0], WindowState = WindowState.Maximized }.ShowDialog();
            OnPropertyChanged(nameof(ScriptNamesList));
        }
    }
}
