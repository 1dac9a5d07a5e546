using CEActRecognition.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Shared base for ICR engine view models: the processor count of the engine settings.
    /// </summary>
    public abstract class IcrEngineBaseViewModel : TreeViewItemViewModel
    {
        public IcrEngineBaseViewModel(BaseRecogEngineSettings settings, TreeViewItemViewModel parent) : base(parent, false)
        {
            Settings = settings;
        }

        public BaseRecogEngineSettings Settings { get; }

        public int MaxProcessors
        {
            get { return Settings.MaxProcessors; }
            set { Settings.MaxProcessors = value; OnPropertyChanged("MaxProcessors"); }
        }
    }
}
