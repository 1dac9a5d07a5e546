using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Base for the editors of a general export's format settings; holds the format's settings
    /// object, which derived classes cast to their own type.
    /// </summary>
    public abstract class BaseGeneralSettingsViewModel : TreeViewItemViewModel
    {
        private object settings;

        public BaseGeneralSettingsViewModel(object settings, TreeViewItemViewModel parent) : base(parent, false)
        {
            this.settings = settings;
        }

        public object BaseSettings
        {
            get => settings;
            set
            {
                settings = value;
                OnPropertyChanged("BaseSettings");
            }
        }
    }
}
