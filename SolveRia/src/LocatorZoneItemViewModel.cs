/*
 * Base view model for one zone drawn on a template image. The zone's region is stored as
 * percentages (0–100) of the image. The X, Y, Width and Height properties convert it to pixels for
 * the drawing surface, and the Region* properties expose the raw percentages. The percentage
 * setters and several subclass setters write to every zone selected in the parent dialog, and each
 * affected zone raises its own change notifications. Testing runs recognition on the current image
 * and hands off to a virtual hook that subclasses override to show results.
 */
using VeltaRio.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using CEActRecognition.Engines;

namespace SolveRia
{
    public abstract class LocatorZoneItemViewModel : TreeViewItemViewModel
    {
        private Point connectorHotspot;
        /// <summary>
        /// The owning dialog; it supplies the selection list and the display switches this model
        /// reads.
        /// </summary>
        protected ZoneLocatorTemplateDialogViewModel parent;
        private Boolean isSelected;
        private DelegateCommand testZoneCommand;

        public LocatorZoneItemViewModel() : base()
        {
        }
        public LocatorZoneItemViewModel(int imgWidth, int imgHeight, IZoneLocatorItem item, List<IZoneLocatorItem> items, string srcFile, ZoneLocatorTemplateDialogViewModel parent)
        {
            // Type is not set here; each subclass assigns it in its own constructor.
            Settings = item;
            ImgWidth = imgWidth;
            ImgHeight = imgHeight;
            // The shared list of all zones; Name uses it to reject duplicates.
            this.items = items;
            CurrentImage = srcFile;
            this.parent = parent;
        }

        public ZoneLocatorFieldTypes Type { get; set; }
        public string CurrentImage { get; set; }
        public IZoneLocatorItem Settings { get; set; }
        public List<IZoneLocatorItem> items { get; set; }
        public Double ImgWidth { get; set; }
        public double ImgHeight { get; set; }
        public Visibility SinglePropertyVisibility
        {
            get
            {
                return parent.SinglePropertyVisibility;
            }
        }

        /// <summary>
        /// Percentage to pixels; for example, ImgWidth 2000 and LocX 25 give X = 500.
        /// </summary>
        public virtual double X
        {
            get { return ImgWidth / 100.0 * Settings.Region.LocX; }
            set
            {
                // A negative value pins the zone to the left edge.
                if (value < 0)
                {
                    Settings.Region.LocX = 0;
                    OnPropertyChanged();
                    return;
                }

                // Keeps LocX + Width within 100; for example, with ImgWidth 2000 and Width 10, a
                // value of 1900 px is 95%, and 95 + 10 > 100, so LocX becomes 90.
                if ((value / ImgWidth * 100) + Settings.Region.Width > 100)
                {
                    Settings.Region.LocX = 100 - Settings.Region.Width;
                    // The clamped paths raise only the X notification, not RegionLocX.
                    OnPropertyChanged();
                    return;
                }

                Settings.Region.LocX = value / ImgWidth * 100;
                OnPropertyChanged();
                OnPropertyChanged("RegionLocX");
            }
        }
        /// <summary>
        /// Works the same way as X, using ImgHeight, LocY and Height.
        /// </summary>
        public virtual double Y
        {
            get { return ImgHeight / 100.0 * Settings.Region.LocY; }
            set
            {
                if (value < 0)
                {
                    Settings.Region.LocY = 0;
                    OnPropertyChanged();
                    return;
                }
                if ((value / ImgHeight * 100) + Settings.Region.Height > 100)
                {
                    Settings.Region.LocY = 100 - Settings.Region.Height;
                    OnPropertyChanged();
                    return;
                }

                Settings.Region.LocY = value / ImgHeight * 100;
                OnPropertyChanged();
                OnPropertyChanged("RegionLocY");
            }
        }
        public double Width
        {
            get { return ImgWidth / 100.00 * Settings.Region.Width; }
            // The value is converted to a percentage of ImgWidth without clamping against LocX.
            set
            {
                Settings.Region.Width = value / ImgWidth * 100;
                OnPropertyChanged();
            }
        }
        public double Height
        {
            get { return ImgHeight / 100.00 * Settings.Region.Height; }
            set
            {
                Settings.Region.Height = value / ImgHeight * 100;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Selection overrides the type color. The interfaces are checked in order, so settings
        /// that implement more than one get the first match, and unknown types fall back to blue.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get
            {
                if (IsSelected)
                    return System.Windows.Media.Colors.Green;
                if (Settings is IZoneLocatorTextField)
                    return System.Windows.Media.Colors.Coral;
                else if (Settings is IZoneLocatorRegField)
                    return System.Windows.Media.Colors.Cyan;
                else if (Settings is IZoneLocatorOmrField)
                    return System.Windows.Media.Colors.Blue;
                else if (Settings is IZoneLocatorGroupField)
                    return System.Windows.Media.Colors.Khaki;
                return System.Windows.Media.Colors.Blue;
            }
        }
        public SolidColorBrush BorderColor
        {
            get
            {
                if (IsSelected)
                {
                    return new SolidColorBrush(System.Windows.Media.Colors.Blue);
                }
                return null;
            }
        }
        /// <summary>
        /// Color and BorderColor both depend on selection, so they are re-notified with it.
        /// </summary>
        public override bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    OnPropertyChanged();
                    OnPropertyChanged("BorderColor");
                    OnPropertyChanged("Color");
                }
            }
        }
        public override string Name
        {
            get { return Settings.Name; }
            set
            {
                // Rejects an unchanged, blank or duplicate name. The duplicate check ignores case
                // and looks at every entry in items, so a case-only rename is also rejected when
                // items holds this zone's own settings.
                if (value != Settings.Name && !string.IsNullOrWhiteSpace(value) && !items.Any(p => { return p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase); }))
                {
                    Settings.Name = value;
                    OnPropertyChanged();
                }
            }
        }
        public string ZoneName
        {
            get
            {
                // Returns null when the parent hides zone names, so no label is shown.
                if (!parent.IsShowZoneNames) return null;
                return Settings.Name;
            }
        }

        public string SearchablePages
        {
            get { return Settings.Region.SearchablePages; }
            set
            {
                if (value != Settings.Region.SearchablePages)
                {
                    Settings.Region.SearchablePages = value;
                    OnPropertyChanged();
                }
            }
        }

        public Point ConnectorHotspot
        {
            get
            {
                return connectorHotspot;
            }
            set
            {
                if (connectorHotspot == value)
                {
                    return;
                }

                connectorHotspot = value;
                OnPropertyChanged();
            }
        }
        public double RegionLocX
        {
            get { return Settings.Region.LocX; }
            set
            {
                // Applies to each selected zone in the parent, not only this one; this zone is
                // skipped unless it is selected too.
                foreach (var item in parent.SelectedItems)
                {
                    item.Settings.Region.LocX = value;
                    // Keeps LocX + Width within 100; for example, setting LocX to 80 on a zone 30
                    // wide shrinks it to 20.
                    if (item.Settings.Region.Width > 100 - value)
                    {
                        // Only this zone's width is shrunk; the other selected zones keep theirs.
                        item.Settings.Region.Width = 100 - value;
                        item.OnPropertyChanged("RegionWidth");
                        item.OnPropertyChanged("Width");
                    }
                    item.OnPropertyChanged("RegionLocX");
                    item.OnPropertyChanged("X");
                }
            }
        }
        public double RegionLocY
        {
            get { return Settings.Region.LocY; }
            set
            {
                foreach (var item in parent.SelectedItems)
                {
                    // Works the same way as RegionLocX, using LocY and Height.
                    item.Settings.Region.LocY = value;
                    if (item.Settings.Region.Height > 100 - value)
                    {
                        // Only this zone's height is shrunk; the other selected zones keep theirs.
                        item.Settings.Region.Height = 100 - value;
                        item.OnPropertyChanged("RegionHeight");
                        item.OnPropertyChanged("Height");
                    }
                    item.OnPropertyChanged("RegionLocY");
                    item.OnPropertyChanged("Y");
                }
            }
        }
        public double RegionWidth
        {
            get { return Settings.Region.Width; }
            set
            {
                foreach (var item in parent.SelectedItems)
                {
                    // A width that would reach past the right edge is ignored for that zone. For
                    // example, a value of 50 leaves a zone at LocX 60 unchanged, since only 40 is
                    // free. Notifications are raised anyway so bound editors show the kept value.
                    if (value <= 100 - item.Settings.Region.LocX)
                    {
                        item.Settings.Region.Width = value;
                    }
                    item.OnPropertyChanged("RegionWidth");
                    item.OnPropertyChanged("Width");
                }
            }
        }
        public double RegionHeight
        {
            get { return Settings.Region.Height; }
            set
            {
                foreach (var item in parent.SelectedItems)
                {
                    // Works the same way as RegionWidth, using LocY and Height.
                    if (value <= 100 - item.Settings.Region.LocY)
                    {
                        item.Settings.Region.Height = value;
                    }
                    item.OnPropertyChanged("RegionHeight");
                    item.OnPropertyChanged("Height");
                }
            }
        }

        public DelegateCommand TestZoneCommand
        {
            get
            {
                if (testZoneCommand == null)
                {
                    // Registration-point zones cannot be tested; every other type can.
                    testZoneCommand = new DelegateCommand(p => TestZone(),
                        p => { return Type != ZoneLocatorFieldTypes.RegField; });
                }
                return testZoneCommand;
            }
        }

        internal virtual void TestZone()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            try
            {
                var engine = new ZoneEngineAbbyy(new ConsoleProgress<ProgressMessage>((ProgressMessage data) => SendMessage(data)), 0, cts.Token);
                // Recognizes only this zone's settings on page "1" of the current image. The
                // engine stores its output in Settings.Results, which the ShowTestResult overrides
                // read.
                engine.PerformZoneRecog([new WorkflowDocument(System.IO.Path.GetFileName(CurrentImage), CurrentImage)], [Settings], [],
                    null, null, new Region() { SearchablePages = "1" });
                ShowTestResult();
            }
            catch (Exception ex)
            {
                // Any failure from the engine or from a ShowTestResult override ends up in this
                // error popup.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ZoneTest_Title, Properties.Resources.Message_Error_ZoneTest + ex.Message);
            }
        }

        protected void SendMessage(ProgressMessage data)
        {

        }
        protected virtual void ShowTestResult()
        {
        }
    }
}
