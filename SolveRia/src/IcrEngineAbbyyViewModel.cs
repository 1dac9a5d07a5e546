using CEActRecognition.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model for the Abbyy ICR engine options.
    /// </summary>
    public class IcrEngineAbbyyViewModel : IcrEngineBaseViewModel
    {
        public IcrEngineAbbyyViewModel(IcrEngineAbbyySettings settings, TreeViewItemViewModel parent) : base(settings, parent)
        {
        }
    }
}
