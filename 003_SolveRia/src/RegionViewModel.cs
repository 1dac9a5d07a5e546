using CECommon.Structures;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// The region of a recognition profile with the test file it is shown on.
    /// </summary>
    public class RegionViewModel : ViewModelBase
    {
        private string testFileName;

        public RegionViewModel(CECommon.Structures.Region region)
        {
            Region = region;
        }

        public CECommon.Structures.Region Region { get; }

        public string TestFileName
        {
            get { return testFileName; }
            set
            {
                testFileName = value;
                OnPropertyChanged("TestFileName");
            }
        }
    }
}
