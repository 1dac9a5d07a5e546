using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Editor of a process type that a script class decides: the class name, from the scripts of
    /// FolderName (a new one starts from DefaultName).
    /// </summary>
    public class ActivityProcessTypeScriptViewModel : TreeViewItemViewModel
    {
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
    }
}
