/*
 * Binds a file-insertion settings profile to the UI. FileInsertionViewModel is the root: it
 * exposes the profile's enum choices and builds one child view model for the chosen insertion type
 * (fixed files, field or duplicate) and, for a script download type, a
 * DownloadTypeScriptViewModel. Each child writes straight into the settings object it is given, so
 * an edit in a child changes the profile. The script child manages the scripts in the
 * "FileInsertion" scripting folder: it creates, renames, edits and removes them and keeps rule
 * profiles and other profiles consistent with those changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CECommon.Interfaces;

using CEActFileInsertion.Settings;

using CECommonUI;
using CEImport.Settings;
using CEScripting;

namespace SolveRia
{
    /// <summary>
    /// Lets the user pick the script class a DownloadTypeScript runs and manage the scripts in the
    /// "FileInsertion" folder. Every management command is enabled only in advanced mode.
    /// </summary>
    public class DownloadTypeScriptViewModel : TreeViewItemViewModel
    {
        public DownloadTypeScriptViewModel(TreeViewItemViewModel parent, DownloadTypeScript type) : base(parent, false, "") 
        {
            Settings = type;
            FolderName = "FileInsertion";
            DefaultName = "SampleFileInsertionDownload";
        }

        public DownloadTypeScript Settings { get; set; }
        string FolderName = "";
        string DefaultName = "";

        private RadObservableCollection<string> scriptNamesList;

        private DelegateCommand newScriptCommand;
        private DelegateCommand renameScriptCommand;
        private DelegateCommand removeScriptCommand;
        private DelegateCommand editScriptCommand;


        /// <summary>
        /// The getter rebuilds the list through ScriptNamesList and returns the position of
        /// ScriptClass in it, or -1 when ScriptClass is blank or not found. The setter indexes the
        /// cached field without rebuilding it, so ScriptNamesList must have been read first. It
        /// ignores negative values and changes nothing when the name is already selected.
        /// </summary>
        public int ScriptNameIndex
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                    return -1;
                return ScriptNamesList.IndexOf(scriptNamesList.FirstOrDefault(p => p.Equals(Settings.ScriptClass)));
            }
            set
            {
                if (value > -1)
                {
                    // A null ScriptClass counts as different, so the first pick is always stored.
                    if (!(Settings.ScriptClass?.Equals(scriptNamesList[value]) ?? false))
                    {
                        Settings.ScriptClass = scriptNamesList[value];
                        OnPropertyChanged("ScriptNameIndex");

                        // Enablement of rename, edit and remove depends on ScriptClass, so it is
                        // re-evaluated after each change.
                        RenameScriptCommand.InvalidateCanExecute();
                        EditScriptCommand.InvalidateCanExecute();
                        RemoveScriptCommand.InvalidateCanExecute();
                    }
                }
            }
        }


        /// <summary>
        /// Each read clears and refills the same collection instance from the scripting folder.
        /// Raising a change for this property therefore reloads the scripts from disk.
        /// Notifications are suspended meanwhile, so bound views see one refresh instead of one per
        /// item.
        /// </summary>
        public RadObservableCollection<string> ScriptNamesList
        {
            get
            {
                if (scriptNamesList == null)
                    scriptNamesList = new RadObservableCollection<string>();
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
                // Commands are created once on first access. Their can-execute predicates are
                // re-checked only when InvalidateCanExecute is called.
                if (newScriptCommand == null)
                    newScriptCommand = new DelegateCommand(p => NewScript(),
                        p => MainSettings.IsAdvancedMode);
                return newScriptCommand;
            }
        }
        public DelegateCommand RenameScriptCommand
        {
            get
            {
                if (renameScriptCommand == null)
                    renameScriptCommand = new DelegateCommand(p => RenameScript(),
                        p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass));
                return renameScriptCommand;
            }
        }
        public DelegateCommand RemoveScriptCommand
        {
            get
            {
                if (removeScriptCommand == null)
                    removeScriptCommand = new DelegateCommand(p => RemoveScript(),
                        p => MainSettings.IsAdvancedMode && CanRemoveScript);
                return removeScriptCommand;
            }
        }
        public DelegateCommand EditScriptCommand
        {
            get
            {
                if (editScriptCommand == null)
                    editScriptCommand = new DelegateCommand(p => EditScript(),
                        p => MainSettings.IsAdvancedMode && !string.IsNullOrWhiteSpace(Settings.ScriptClass));
                return editScriptCommand;
            }
        }

        private void NewScript()
        {
            // A null DialogResult, such as a closed window, is treated the same as Cancel.
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Create new script", "");
            ScriptNameDialog d = new ScriptNameDialog()
            {
                Owner = (ContentControl)Application.Current.Windows[0],
                DataContext = vm,
            };
            d.ShowDialog();
            if (d.DialogResult.GetValueOrDefault())
            {
                // The new script is created from the folder and default name, then the list is
                // reloaded and the new name is selected. If the name does not show up, FindIndex
                // returns -1 and the setter leaves the selection unchanged.
                Scripting.DocumentLoadNoReturn(vm.ScriptName, FolderName, DefaultName);
                OnPropertyChanged("ScriptNamesList");
                List<string> classList = ScriptNamesList.ToList();
                ScriptNameIndex = classList.FindIndex(p => p.Equals(vm.ScriptName));
            }
        }
        private void RenameScript()
        {
            ScriptNameDialogViewModel vm = new ScriptNameDialogViewModel("Rename Script", Settings.ScriptClass);
            ScriptNameDialog d = new ScriptNameDialog()
            {
                Owner = (ContentControl)Application.Current.Windows[0],
                DataContext = vm,
            };
            d.ShowDialog();
            // The old class name is captured before the rename, because it is the key for the
            // document and for the rule-pattern replacement below.
            string key = Settings.ScriptClass;
            if (d.DialogResult.GetValueOrDefault())
            {
                Scripting.UpdateDocumentName(key, vm.ScriptName);
                List<string> classList = ScriptNamesList.ToList();
                ScriptNameIndex = -1;
                // The list was rebuilt by the ToList call above, so the setter's cached list
                // already holds the new name.
                ScriptNameIndex = classList.FindIndex(p => p.Equals(vm.ScriptName));

                // Rule profiles refer to scripts by name, so each pattern swaps the old name for
                // the new one. Every rule profile is assumed to be a RuleSettings.
                foreach (var profile in ProfilesCollection.RuleProfiles)
                {
                    ((RuleSettings)profile).Pattern.ReplaceScript(key, vm.ScriptName);
                }
            }
        }
        private void RemoveScript()
        {
            // The document is deleted, and then the selection is cleared in the settings directly.
            Scripting.DocumentRemove(Settings.ScriptClass);
            Settings.ScriptClass = null;

            // The setter ignores -1, so the three commands are re-evaluated explicitly against the
            // now-null ScriptClass.
            ScriptNameIndex = -1;
            EditScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute();
            RemoveScriptCommand.InvalidateCanExecute();
            OnPropertyChanged("ScriptNamesList");
        }

        private void EditScript()
        {
            ScriptEditorDialogViewModel vm = new ScriptEditorDialogViewModel(Settings.ScriptClass, FolderName, DefaultName);
            vm.TestScriptVisibility = Visibility.Collapsed;
            ScriptDialog d = new ScriptDialog()
            {
                DataContext = vm,
                Owner = (ContentControl)Application.Current.Windows[0],
                WindowState = WindowState.Maximized,
            };
            d.ShowDialog();
            // The editor can add or rename classes, so the list is reloaded once the dialog
            // closes.
            OnPropertyChanged("ScriptNamesList");
        }


        /// <summary>
        /// Removal is allowed only when no other file-insertion profile uses the script. Profiles
        /// are matched by Id against the parent FileInsertionViewModel's settings, so the parent
        /// must be of that type. For example, if one other profile references the class once, cnt
        /// becomes 1 and removal is blocked. Uses within the current profile do not block it.
        /// </summary>
        public bool CanRemoveScript
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Settings.ScriptClass))
                    return false;

                FileInsertionSettings currProfile = (Parent as FileInsertionViewModel).Settings;
                int cnt = 0;
                foreach (FileInsertionSettings profile in ProfilesCollection.FileInsertionSettingsProfiles
                    .Where(p=>!p.Id.Equals(currProfile.Id)))
                {
                    cnt += profile.DownloadTypeObject.HasScriptCnt(Settings.ScriptClass);
                }
                if (cnt > 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Re-checks the command states when conditions they depend on change outside this view
        /// model. FileInsertionViewModel.RefreshView forwards here.
        /// </summary>
        internal void RefreshView()
        {
            EditScriptCommand.InvalidateCanExecute();
            RemoveScriptCommand.InvalidateCanExecute();
            RenameScriptCommand.InvalidateCanExecute();
        }
    }

    /// <summary>
    /// Edits a duplicate-type insertion. It stores "--" for every document type and shows "&lt;All
    /// Types&gt;" in its place.
    /// </summary>
    public class FileInsertionTypeDuplicateViewModel : TreeViewItemViewModel
    {
        const string AllTypesString = "<All Types>";

        public FileInsertionTypeDuplicateViewModel(TreeViewItemViewModel parent, FileInsertionTypeDuplicate type) : base(parent, false) { Settings = type; }

        public FileInsertionTypeDuplicate Settings { get; set; }

        public string DocumentTypeName
        {
            get
            {
                // The "--" match ignores case. A null name is returned as null rather than as
                // "<All Types>".
                if(!(Settings.DocumentTypeName?.Equals("--", StringComparison.InvariantCultureIgnoreCase) ?? false))
                    return Settings.DocumentTypeName;
                return AllTypesString;
            }
            set
            {
                // Picking "<All Types>" in any casing stores "--", and any other value, including
                // null, is stored unchanged.
                Settings.DocumentTypeName = value?.Equals(AllTypesString, StringComparison.InvariantCultureIgnoreCase) == true ? "--" : value;
                OnPropertyChanged("DocumentTypeName");
            }
        }

        public bool RemoveOriginalDocs
        {
            get { return Settings.RemoveOriginalDoc; }
            set
            {
                Settings.RemoveOriginalDoc = value;
                OnPropertyChanged("RemoveOriginalDocs");
            }
        }

        /// <summary>
        /// Walks up the tree to the nearest WorkflowViewModel and offers the names of its document
        /// types, sorted. With a parent but no workflow ancestor the list is empty. Without a
        /// parent it holds only the current name, so a detached view still displays its value.
        /// </summary>
        public List<string> DocumentTypeNamesList
        {
            get
            {
                List<string> ret = new List<string>();
                if (Parent != null)
                {
                    TreeViewItemViewModel vm = Parent;
                    while (vm != null && !(vm is WorkflowViewModel)) { vm = vm.Parent; }
                    if (vm != null)
                    {
                        TreeViewItemViewModel profileVm = this;
                        while (!(profileVm is BaseProfileSelectViewModel)) { profileVm = profileVm.Parent; }
                        ret = (vm as WorkflowViewModel).Workflow.DocumentTypesInFlow.Select(p => p.Name).OrderBy(p => p).ToList();
                    }
                }
                else
                    ret.Add(Settings.DocumentTypeName);
                return ret;
            }
        }
    }
    /// <summary>
    /// The field variant extracts its value from the document-type field kind.
    /// </summary>
    public class FileInsertionTypeFieldViewModel : ActivityProcessTypeFieldViewModel
    {
        public FileInsertionTypeFieldViewModel(TreeViewItemViewModel parent, ActivityProcessTypeField type) : base(parent, type)
        {
            ExtractionFieldType = FieldTypes.DocumentType;
        }
    }
    /// <summary>
    /// Edits a fixed list of file paths. NewFile is the editable entry box, and SelectedFile is the
    /// highlighted list item.
    /// </summary>
    public class FileInsertionTypeFixedViewModel : ActivityProcessTypeFixedViewModel
    {
        private string selectedFile;
        private string newFile;

        private DelegateCommand browseCommand;
        private DelegateCommand addFileCommand;
        private DelegateCommand removeFileCommand;

        public FileInsertionTypeFixedViewModel(TreeViewItemViewModel parent, ActivityProcessType type) : base(parent, type)
        {
            Settings = type as FileInsertionTypeFixed;
        }

        public FileInsertionTypeFixed Settings { get; set; }

        public string SelectedFile
        {
            get { return selectedFile; }
            set
            {
                selectedFile = value;
                // Selecting an item copies it into the entry box, and it re-checks Remove, which
                // needs a selection.
                NewFile = value;
                OnPropertyChanged("SelectedFile");
                RemoveFileCommand.InvalidateCanExecute();
            }
        }

        public string NewFile
        {
            get { return newFile; }
            set
            {
                newFile = value;
                OnPropertyChanged("NewFile");
            }
        }

        public List<string> Files
        {
            get { return Settings.Files; }
            // Callers set this to null and then back to the same list, so bindings get two
            // notifications and re-read a list whose instance never changes.
            set
            {
                Settings.Files = value;
                OnPropertyChanged("Files");
            }
        }

        public DelegateCommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                    browseCommand = new DelegateCommand(p => Browse(), p => true);
                return browseCommand;
            }
        }
        private void Browse()
        {
            BrowseHandler h = new BrowseHandler() { DefaultExtension = ".*", DefaultFilter = "All files |*.*" };
            // The entry may be relative to the loaded configuration. The resolved directory is
            // used as the dialog's start folder only when it exists.
            string fileName = CEActRouting.Settings.ProjectsCollection.ParseRelativePath(NewFile, Global.LoadedConfigId);
            if (!string.IsNullOrWhiteSpace(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
                h.InitialDirectory = Path.GetDirectoryName(fileName);
            if (h.OpenFileDialog())
                NewFile = h.SelectedLocation;
        }

        public DelegateCommand AddFileCommand
        {
            get
            {
                if (addFileCommand == null)
                    addFileCommand = new DelegateCommand(p => AddFile(), p => true);
                return addFileCommand;
            }
        }

        public DelegateCommand RemoveFileCommand
        {
            get
            {
                if (removeFileCommand == null)
                    removeFileCommand = new DelegateCommand(p => RemoveFile(), p => !string.IsNullOrEmpty(SelectedFile));
                return removeFileCommand;
            }
        }

        /// <summary>
        /// Null entries are purged first, because the duplicate check calls Equals on each item. A
        /// non-blank path that is not already present by exact, case-sensitive match is appended.
        /// For example, adding "a.pdf" when "a.pdf" is listed adds nothing. The entry box is
        /// cleared either way.
        /// </summary>
        void AddFile()
        {
            string newFile = NewFile;
            List<string> items = Settings.Files;
            items.RemoveAll(p => p == null);

            if (!string.IsNullOrWhiteSpace(newFile) && !items.Exists(p => p.Equals(newFile)))
            {
                Files = null;
                items.Add(newFile);
                Files = items;
                NewFile = "";
                // A notice is sent after every successful add.
                MessageHandler.SendMessage(Properties.Resources.Message_Content_IgnoredFileFormat);
            }
            else
                NewFile = "";
        }

        void RemoveFile()
        {            
            // Only the first occurrence is removed. Nulls are then purged and the list is pushed
            // back to rebind the view.
            Settings.Files.Remove(SelectedFile);
            List<string> items = Settings.Files;
            items.RemoveAll(p => p == null);
            Files = null;
            Files = items;
        }
    }

    /// <summary>
    /// Root view model for a file-insertion profile. It owns the type child in TypeVm and the
    /// download child in DownloadTypeVm, and rebuilds each one when its enum changes.
    /// </summary>
    public class FileInsertionViewModel : SettingsProfileViewModel
    {
        public FileInsertionViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            Icon = "/SolveRia;component/Images/a.fileinsertion.png";
            RefreshFileInsertionType();
            RefreshDownloadType();
        }


        #region Properties

        public FileInsertionSettings Settings
        {
            get { return (FileInsertionSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        public InsertLocations InsertLocation
        {
            get { return Settings.InsertLocation; }
            set
            {
                if (value != Settings.InsertLocation)
                {
                    Settings.InsertLocation = value;
                    OnPropertyChanged("InsertLocation");
                }
            }
        }
        public IEnumerable<KeyValuePair<string, string>> InsertLocationsList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<InsertLocations>(); }
        }



        public string Proxy
        {
            get { return Settings.Proxy; }
            set
            {
                // The new value is written when the stored proxy is empty or differs, so a null or
                // empty proxy is always overwritten.
                if (string.IsNullOrEmpty(Settings.Proxy) || !Settings.Proxy.Equals(value))
                {
                    Settings.Proxy = value;
                    OnPropertyChanged("Proxy");
                }
            }
        }

        /// <summary>
        /// The proxy field is shown only when no download type is set.
        /// </summary>
        public Visibility ProxyServerVisibility
        {
            get
            {
                if (DownloadType != DownloadTypes.NONE)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public DownloadTypes DownloadType
        {
            get { return Settings.DownloadType; }
            // A change also updates the proxy visibility and replaces the download child.
            set
            {
                if (value != Settings.DownloadType)
                {
                    Settings.DownloadType = value;
                    OnPropertyChanged("DownloadType");
                    OnPropertyChanged("ProxyServerVisibility");
                    RefreshDownloadType();
                }
            }
        }
        public IEnumerable<KeyValuePair<string, string>> DownloadTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<DownloadTypes>(); }
        }

        TreeViewItemViewModel downloadTypeVm;
        public TreeViewItemViewModel DownloadTypeVm
        {
            get
            {
                return downloadTypeVm;
            }
            set
            {
                downloadTypeVm = value;
                OnPropertyChanged("DownloadTypeVm");
            }
        }

        /// <summary>
        /// The child is cleared first, so a non-script download type leaves DownloadTypeVm null and
        /// the panel empty.
        /// </summary>
        public void RefreshDownloadType()
        {
            DownloadTypeVm = null;
            if (Settings.DownloadTypeObject is DownloadTypeScript)
            {
                DownloadTypeVm = new DownloadTypeScriptViewModel(this, Settings.DownloadTypeObject as DownloadTypeScript);
            }
        }
        internal void RefreshView()
        {
            if(downloadTypeVm is DownloadTypeScriptViewModel)
                (downloadTypeVm as DownloadTypeScriptViewModel).RefreshView();
        }

        public FileInsertionTypes Type
        {
            get { return Settings.FileInsertionType; }
            // A change rebuilds TypeVm from FileInsertionTypeObject, which must match the new type
            // for the casts below.
            set
            {
                if (value != Settings.FileInsertionType)
                {
                    Settings.FileInsertionType = value;
                    OnPropertyChanged("Type");
                    RefreshFileInsertionType();
                }
            }
        }
        public IEnumerable<KeyValuePair<string, string>> TypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<FileInsertionTypes>(); }
        }

        TreeViewItemViewModel typeVm;
        public TreeViewItemViewModel TypeVm
        {
            get
            {
                return typeVm;
            }
            set
            {
                typeVm = value;
                OnPropertyChanged("TypeVm");
            }
        }
        #endregion

        /// <summary>
        /// Refreshing sub-elements rebuilds only the type child, while the download child is kept.
        /// </summary>
        protected override void UpdateSubElements()
        {
            RefreshFileInsertionType();
        }

        /// <summary>
        /// Each call creates a new child over the current type object. An enum value with no case
        /// here throws.
        /// </summary>
        public void RefreshFileInsertionType()
        {
            FileInsertionTypes type = Settings.FileInsertionType;
            switch (type)
            {
                case FileInsertionTypes.FIXED:
                    TypeVm = new FileInsertionTypeFixedViewModel(this, Settings.FileInsertionTypeObject);
                    break;
                case FileInsertionTypes.FIELD:
                    TypeVm = new FileInsertionTypeFieldViewModel(this, Settings.FileInsertionTypeObject as ActivityProcessTypeField);
                    break;
                case FileInsertionTypes.DUPLICATE:
                    TypeVm = new FileInsertionTypeDuplicateViewModel(this, Settings.FileInsertionTypeObject as FileInsertionTypeDuplicate);
                    break;
                default:
                    throw new Exception("Unhandled file insertion type: " + Settings.FileInsertionType.ToString());
            }
        }
    }
}
