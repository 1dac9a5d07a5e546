using System;
using System.Windows;
using CECommon.Interfaces;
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
        private string testFileName;

        public RegionViewModel(Region region)
        {
            Region = region;
        }

        public Region Region { get; }

        public string TestFileName
        {
            get { return testFileName; }
            set
            {
                testFileName = value;
                OnPropertyChanged("TestFileName");
            }
        }

        /// <summary>
        /// Raised when a region is moved or resized, with the region as the value's line.
        /// </summary>
        public static event Action<IAlternative, object> RegionChanged;

        private void Changed(string property)
        {
            OnPropertyChanged(property);
            OcrLine line = new OcrLine { Words = { new OcrWord { Left = Region.LocX / 100, Top = Region.LocY / 100, Width = Region.Width / 100, Height = Region.Height / 100 } } };
            RegionChanged?.Invoke(new Alternative { Line = line }, this);
        }

        public double LocX
        {
            get { return Region.LocX; }
            set { Region.LocX = value; Changed("LocX"); }
        }

        public double LocY
        {
            get { return Region.LocY; }
            set { Region.LocY = value; Changed("LocY"); }
        }

        public double Width
        {
            get { return Region.Width; }
            set { Region.Width = value; Changed("Width"); }
        }

        public double Height
        {
            get { return Region.Height; }
            set { Region.Height = value; Changed("Height"); }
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
