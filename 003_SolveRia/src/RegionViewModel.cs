using System.Windows;
using CECommon.Structures;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Edits the region of a locator: position and size in percent of the page, the pages searched
    /// and the page step.
    /// </summary>
    public class RegionViewModel : ObservableObjectWithContext
    {
        public RegionViewModel(Region region)
        {
            Region = region;
        }

        public Region Region { get; }

        public double LocX
        {
            get { return Region.LocX; }
            set { Region.LocX = value; OnPropertyChanged("LocX"); }
        }

        public double LocY
        {
            get { return Region.LocY; }
            set { Region.LocY = value; OnPropertyChanged("LocY"); }
        }

        public double Width
        {
            get { return Region.Width; }
            set { Region.Width = value; OnPropertyChanged("Width"); }
        }

        public double Height
        {
            get { return Region.Height; }
            set { Region.Height = value; OnPropertyChanged("Height"); }
        }

        public string SearchablePages
        {
            get { return Region.SearchablePages; }
            set { Region.SearchablePages = value; OnPropertyChanged("SearchablePages"); }
        }

        public int Step
        {
            get { return Region.Step; }
            set { Region.Step = value; OnPropertyChanged("Step"); }
        }

        /// <summary>
        /// Whether the most rows read of a spreadsheet is offered (text locators).
        /// </summary>
        public Visibility XlsMaxRowCountVisibility { get; set; } = Visibility.Collapsed;
    }
}
