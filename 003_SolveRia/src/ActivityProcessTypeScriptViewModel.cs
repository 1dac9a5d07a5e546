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
    /// Edits a value found by a script: the script class (of the script folder), and new, rename,
    /// remove and edit of the script.
    /// </summary>
    public class ActivityProcessTypeScriptViewModel : TreeViewItemViewModel
    {
        private readonly string folderName;
        private readonly string defaultName;
        private DelegateCommand newScriptCommand;
        private DelegateCommand renameScriptCommand;
        private DelegateCommand removeScriptCommand;
        private DelegateCommand editScriptCommand;

        public ActivityProcessTypeScriptViewModel(TreeViewItemViewModel parent, ActivityProcessTypeScript type, string folderName, string defaultName)
            : base(parent, false)
        {
            Settings = type;
            this.folderName = folderName;
            this.defaultName = defaultName;
        }

        public ActivityProcessTypeScript Settings { get; }

        public string ScriptClass
        {
            get { return Settings.ScriptClass; }
            set
            {
                Settings.ScriptClass = value;
                OnPropertyChanged(nameof(ScriptClass));
                EditScriptCommand.InvalidateCanExecute();
                RenameScriptCommand.InvalidateCanExecute();
                RemoveScriptCommand.InvalidateCanExecute();
            }
        }

        public RadObservableCollection<string> ScriptNamesList
        {
            get
            {
                RadObservableCollection<string> names = new RadObservableCollection<string>();
                Scripting.GetClassesFromFolder(folderName).ForEach(p => names.Add(p));
                return names;
            }
        }

        /// <summary>
        /// The script may be removed when no other setting uses it.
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
            if (new ScriptNameDialog { Owner = Application.Current.Windows[0], DataContext = vm }.ShowDialog() == true)
            {
                Scripting.DocumentLoadNoReturn(vm.ScriptName, folderName, defaultName);
                OnPropertyChanged(nameof(ScriptNamesList));
                ScriptClass = vm.ScriptName;
            }
        }

        private void RenameScript()
        {
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Rename Script", Settings.ScriptClass);
            if (new ScriptNameDialog { Owner = Application.Current.Windows[0], DataContext = vm }.ShowDialog() == true)
            {
                Scripting.UpdateDocumentName(Settings.ScriptClass, vm.ScriptName);
                OnPropertyChanged(nameof(ScriptNamesList));
                ScriptClass = vm.ScriptName;
            }
        }

        private void RemoveScript()
        {
            Scripting.DocumentRemove(Settings.ScriptClass);
            ScriptClass = null;
            OnPropertyChanged(nameof(ScriptNamesList));
        }

        private void EditScript()
        {
            ScriptEditorDialogViewModel vm = new ScriptEditorDialogViewModel(Settings.ScriptClass, folderName, defaultName) { TestScriptVisibility = Visibility.Collapsed };
            new ScriptDialog { DataContext = vm, Owner = Application.Current.Windows[0], WindowState = WindowState.Maximized }.ShowDialog();
            OnPropertyChanged(nameof(ScriptNamesList));
        }
    }
}
