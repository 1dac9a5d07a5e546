/*
 * View model for a dialog that edits the zones of a ZoneLocator drawn over a template image. The
 * constructor wraps each locator field in a zone view model chosen by its settings type, and each
 * registration field in two: a mark and a field that holds that mark. After that, Zones is the
 * single route for edits: its CollectionChanged handler copies each addition or removal into
 * Locator.Fields or Locator.RegistrationFields, so adding, pasting, deleting and grid creation all
 * work by changing Zones. VisibleZones is rebuilt from Zones on every read, using the show flags.
 * ComposeContextMenu enables menu items from the current selection, and RunContext dispatches the
 * chosen item ID to the matching method.
 */
#nullable disable
namespace SolveRia
{
    using CECommon;
    using CECommon.Interfaces;
    using CECommon.Structures;
    using CECommonUI;
    using VeltaRio.Settings;
    using VeltaRio.Settings.ExtractionTypes;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Selection is held in two places: SelectedItem (one zone) and SelectedItems (a list). Setting
    /// SelectedItem does not change the list. The list's setter fires only when a new list is
    /// assigned, so methods that change the list in place raise the visibility notifications
    /// themselves.
    /// </summary>
    public class ZoneLocatorTemplateDialogViewModel : ObservableObjectWithContext, IDisposable
    {
        #region Members

        /// <summary>
        /// The dialog on the locator's template image: a zone view model for each of its zones,
        /// whose additions and removals go into the locator.
        /// </summary>
        public ZoneLocatorTemplateDialogViewModel(ZoneLocator locator, string imgSrcPath)
        {
            Locator = locator;
            // The ImgSrcPath setter loads the bitmap, so ImgSrc is ready when the width and height
            // are read on the next line.
            ImgSrcPath = imgSrcPath;
            SelectedItems = new List<LocatorZoneItemViewModel>();
            // If no image is set, the sizes fall back to 0. Each zone view model gets the image
            // size in this unit, and the Add methods pass the same values.
            int width = (int)(ImgSrc?.Width ?? 0), height = (int)(ImgSrc?.Height ?? 0);
            foreach (IZoneLocatorItem field in locator.Fields)
            {
                // Any setting that matches none of the four listed types gets a text-field view
                // model.
                Zones.Add(field switch
                {
                    ZoneLocatorOmrField => new LocatorZoneOmrFieldViewModel(width, height, field, locator.Fields, imgSrcPath, this),
                    ZoneLocatorGroupField => new LocatorZoneGroupViewModel(width, height, field, locator.Fields, locator.RegistrationFields, imgSrcPath, this),
                    ZoneLocatorBarcodeField => new LocatorZoneBarcodeFieldViewModel(width, height, field, locator.Fields, imgSrcPath, this),
                    ZoneLocatorZoneField => new LocatorZoneZoneFieldViewModel(width, height, field, locator.Fields, imgSrcPath, this),
                    _ => new LocatorZoneTextFieldViewModel(width, height, field, locator.Fields, imgSrcPath, this)
                });
            }
            foreach (IZoneLocatorRegField field in locator.RegistrationFields)
            {
                // Each registration field gets two zone view models. The mark goes in first, then
                // the field view model that holds it. DeleteSelectedZones relies on this link to
                // remove both together. The lists passed in are new lists built by ToList, so they
                // are copies of RegistrationFields at this moment.
                var markVM = new LocatorZoneRegFieldMarkViewModel(width, height, field, locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), imgSrcPath, this);
                Zones.Add(markVM);
                Zones.Add(new LocatorZoneRegFieldViewModel(width, height, field, locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), imgSrcPath, markVM, this));
            }
            // The handler is attached only after the initial fill. Because of this, the Adds above
            // do not write the locator's own fields back into it a second time.
            Zones.CollectionChanged += Zones_CollectionChanged;
        }

        /// <summary>
        /// PasteSelectedObject reads this point and multiplies it by 100 to place the pasted zone.
        /// </summary>
        public PointF ContextPointF { get; set; }

        /// <summary>
        /// For grid copy and paste
        /// </summary>
        private LocatorZoneItemViewModel CopyItem;
        private Visibility createGridVisibility = Visibility.Collapsed;
        /// <summary>
        /// The setter shows or hides the grid panel and also refreshes the two properties that
        /// depend on it.
        /// </summary>
        public Visibility CreateGridVisibility
        {
            get { return createGridVisibility; }
            set
            {
                createGridVisibility = value;
                OnPropertyChanged(nameof(CreateGridVisibility));
                OnPropertyChanged(nameof(PropertiesVisibility));
                OnPropertyChanged(nameof(SinglePropertyVisibility));
            }
        }

        public Visibility PropertiesVisibility
        {
            // Visible only when the grid panel is hidden and at least one zone is selected.
            get { return CreateGridVisibility == Visibility.Collapsed && SelectedItems.Any() ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility SinglePropertyVisibility
        {
            // Visible only when PropertiesVisibility is visible and exactly one zone is selected.
            get { return PropertiesVisibility == Visibility.Visible && SelectedItems.Count() == 1 ? Visibility.Visible : Visibility.Collapsed; }
        }

        private int numberOfRows = 0;
        /// <summary>
        /// The setter does not check the value. CreateGrid rejects counts below 1 or above the
        /// number of row prefixes.
        /// </summary>
        public int NumberOfRows
        {
            get { return numberOfRows; }
            set
            {
                numberOfRows = value;
                OnPropertyChanged(nameof(NumberOfRows));
            }
        }
        private int numberOfColumns = 0;
        /// <summary>
        /// CreateGrid checks this value against the number of column suffixes.
        /// </summary>
        public int NumberOfColumns
        {
            get { return numberOfColumns; }
            set
            {
                numberOfColumns = value;
                OnPropertyChanged(nameof(NumberOfColumns));
            }
        }

        /// <summary>
        /// CreateGrid splits these strings on ';'. The defaults give 15 row prefixes (a to o) and
        /// 16 column suffixes (0 to 15), so a grid can be at most 15 by 16.
        /// </summary>
        public string RowPrefixes { get; set; } = "a;b;c;d;e;f;g;h;i;j;k;l;m;n;o";
        public string ColSuffixes { get; set; } = "0;1;2;3;4;5;6;7;8;9;10;11;12;13;14;15";

        public ZoneLocator Locator { get; set; }

        public BitmapImage ImgSrc { get; set; }
        private string imgSrcPath;
        public string ImgSrcPath
        {
            get { return this.imgSrcPath; }
            set
            {
                // The image is reloaded only when the path actually changes.
                if (this.imgSrcPath == null || !this.imgSrcPath.Equals(value))
                {
                    // The path is stored before the load is tried. A path that fails to load still
                    // counts as current, so setting the same value again does not retry.
                    this.imgSrcPath = value;
                    try
                    {
                        this.ImgSrc = new BitmapImage();
                        this.ImgSrc.BeginInit();
                        // With OnLoad, the whole image is read at EndInit, so the file is not kept
                        // open afterwards.
                        this.ImgSrc.CacheOption = BitmapCacheOption.OnLoad;
                        this.ImgSrc.UriSource = new Uri(value);
                        this.ImgSrc.EndInit();
                        // These notifications are raised only after a successful load.
                        this.OnPropertyChanged("ImgSrcPath");
                        this.OnPropertyChanged("ImgSrc");
                    }
                    catch (Exception ex)
                    {
                        // A load failure is shown as a popup error and is not passed on to the
                        // caller.
                        MessageHandler.SendPopupError.Invoke(Properties.Resources.Message_Error_ImageFormatInvalid_Title, ex.Message);
                    }
                }
            }
        }

        private RadObservableCollection<LocatorZoneItemViewModel> zones;
        /// <summary>
        /// The collection is created on first access. The constructor fills it and then attaches
        /// the handler that keeps the locator in step with it.
        /// </summary>
        public RadObservableCollection<LocatorZoneItemViewModel> Zones
        {
            get
            {
                if (zones == null)
                {
                    zones = new RadObservableCollection<LocatorZoneItemViewModel>();
                }
                return zones;
            }
        }

        private RadObservableCollection<LocatorZoneItemViewModel> visiblezones;
        /// <summary>
        /// The list is rebuilt from Zones on every read. A change to Zones or to a show flag only
        /// raises a notification, and the view reads the list again.
        /// </summary>
        public RadObservableCollection<LocatorZoneItemViewModel> VisibleZones
        {
            get
            {
                if (visiblezones == null)
                {
                    visiblezones = new RadObservableCollection<LocatorZoneItemViewModel>();
                }
                // The same instance is cleared and refilled, so anything bound to it keeps the
                // same collection object.
                visiblezones.Clear();
                if (IsShowRegZones)
                {
                    // Showing registration zones brings in both the marks and the field view
                    // models. The filters cover only the five view model types listed below.
                    visiblezones.AddRange(zones.Where(p => p is LocatorZoneRegFieldMarkViewModel || p is LocatorZoneRegFieldViewModel).ToList());
                }
                if (IsShowOmrZones)
                {
                    visiblezones.AddRange(zones.Where(p => p is LocatorZoneOmrFieldViewModel).ToList());
                }
                if (IsShowTextZones)
                {
                    visiblezones.AddRange(zones.Where(p => p is LocatorZoneTextFieldViewModel).ToList());
                }
                if (IsShowGroupZones)
                {
                    visiblezones.AddRange(zones.Where(p => p is LocatorZoneGroupViewModel).ToList());
                }
                if (IsShowZoneZones)
                {
                    visiblezones.AddRange(zones.Where(p => p is LocatorZoneZoneFieldViewModel).ToList());
                }
                return visiblezones;
            }
        }

        /// <summary>
        /// Only the first item of NewItems or OldItems is handled. Every call in this class adds or
        /// removes one zone at a time.
        /// </summary>
        private void Zones_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Returning early also skips the VisibleZones notification. The paired
                    // registration view model is added next and raises it.
                    if (e.NewItems[0] is LocatorZoneRegFieldMarkViewModel) return; //add when regfield is added
                    // Registration settings go to RegistrationFields, and everything else goes to
                    // Fields.
                    if (((LocatorZoneItemViewModel)e.NewItems[0]).Settings is ZoneLocatorRegField)
                    {
                        Locator.RegistrationFields.Add(((LocatorZoneItemViewModel)e.NewItems[0]).Settings as IZoneLocatorRegField);
                    }
                    else
                    {
                        Locator.Fields.Add(((LocatorZoneItemViewModel)e.NewItems[0]).Settings);
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // A mark's settings are removed from the locator only when its registration
                    // view model is removed.
                    if (e.OldItems[0] is LocatorZoneRegFieldMarkViewModel) return; //remove only when regfield is removed
                    if (((LocatorZoneItemViewModel)e.OldItems[0]).Settings is ZoneLocatorRegField)
                    {
                        Locator.RegistrationFields.Remove(((LocatorZoneItemViewModel)e.OldItems[0]).Settings as IZoneLocatorRegField);
                    }
                    else
                    {
                        Locator.Fields.Remove(((LocatorZoneItemViewModel)e.OldItems[0]).Settings);
                    }
                    break;
                // Replace and Reset leave the locator unchanged but still refresh VisibleZones.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                // Move is the only action left, so moving an item in Zones throws.
                default:
                    throw new Exception("Unhandled mailusers observablecollection action: " + e.Action.ToString());
            }
            OnPropertyChanged(nameof(VisibleZones));
        }

        private List<LocatorZoneItemViewModel> selectedZones;
        /// <summary>
        /// Assigning the same list does nothing. Clear and Add on the list raise no notification.
        /// </summary>
        public List<LocatorZoneItemViewModel> SelectedItems
        {
            get { return selectedZones; }
            set
            {
                if (selectedZones != value)
                {
                    selectedZones = value;
                    OnPropertyChanged(nameof(SelectedItems));
                }
            }
        }
        private LocatorZoneItemViewModel selectedItem;
        public LocatorZoneItemViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    if (value is LocatorZoneRegFieldMarkViewModel)
                    {
                        // Selecting a mark selects instead the first zone in Zones whose Settings
                        // equals the mark's Settings. First throws if there is none.
                        selectedItem = Zones.First(p => p.Settings == value.Settings);
                    }
                    else
                    {
                        selectedItem = value;
                    }
                    OnPropertyChanged(nameof(SelectedItem));
                    OnPropertyChanged(nameof(SelectedType));
                }
                // IsSelected is set even when the value is unchanged, and the visibility
                // properties are refreshed on every set.
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = true;
                }
                OnPropertyChanged(nameof(PropertiesVisibility));
                OnPropertyChanged(nameof(SinglePropertyVisibility));
            }
        }

        private bool isShowRegZones;
        public bool IsShowRegZones
        {
            get { return isShowRegZones; }
            set
            {
                isShowRegZones = value;
                OnPropertyChanged(nameof(IsShowRegZones));
                // Every show flag refreshes VisibleZones, which then rebuilds its list.
                OnPropertyChanged(nameof(VisibleZones));
            }
        }
        private bool isShowTextZones;
        public bool IsShowTextZones
        {
            get { return isShowTextZones; }
            set
            {
                isShowTextZones = value;
                OnPropertyChanged(nameof(IsShowTextZones));
                OnPropertyChanged(nameof(VisibleZones));
            }
        }
        private bool isShowOmrZones;
        public bool IsShowOmrZones
        {
            get { return isShowOmrZones; }
            set
            {
                isShowOmrZones = value;
                OnPropertyChanged(nameof(IsShowOmrZones));
                OnPropertyChanged(nameof(VisibleZones));
            }
        }
        private bool isShowGroupZones;
        public bool IsShowGroupZones
        {
            get { return isShowGroupZones; }
            set
            {
                isShowGroupZones = value;
                OnPropertyChanged(nameof(IsShowGroupZones));
                OnPropertyChanged(nameof(VisibleZones));
            }
        }
        private bool isShowZoneZones;
        public bool IsShowZoneZones
        {
            get { return isShowZoneZones; }
            set
            {
                isShowZoneZones = value;
                OnPropertyChanged(nameof(IsShowZoneZones));
                OnPropertyChanged(nameof(VisibleZones));
            }
        }
        private bool isShowZoneNames;
        public bool IsShowZoneNames
        {
            get { return isShowZoneNames; }
            set
            {
                isShowZoneNames = value;
                OnPropertyChanged(nameof(IsShowZoneNames));
                // Each zone re-reads its ZoneName so that name display follows this flag.
                foreach (var z in zones)
                {
                    z.OnPropertyChanged(nameof(z.ZoneName));
                }
            }
        }

        #region Commands

        private DelegateCommand createGridCommand;
        public DelegateCommand CreateGridCommand
        {
            get
            {
                if (createGridCommand == null)
                {
                    // Commands are created on first access. The grid panel's Create button calls
                    // CreateGrid through this command.
                    createGridCommand = new DelegateCommand(p => CreateGrid(), p => true);
                }
                return createGridCommand;
            }
        }

        private DelegateCommand cancelCommand;
        public DelegateCommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new DelegateCommand(p => CancelCreateGrid(), p => true);
                }
                return cancelCommand;
            }
        }

        private DelegateCommand addZoneRegCommand;
        public DelegateCommand AddZoneRegCommand
        {
            get
            {
                if (addZoneRegCommand == null)
                {
                    // The add commands for registration, text, OMR and group zones are disabled
                    // when the locator is in zone-marking-only mode. The plain zone command is
                    // always enabled, matching the context menu.
                    addZoneRegCommand = new DelegateCommand(p => AddZoneReg(), p => !Locator.IsZoneMarkingOnly);
                }
                return addZoneRegCommand;
            }
        }

        private DelegateCommand addZoneFieldTextCommand;
        public DelegateCommand AddZoneFieldTextCommand
        {
            get
            {
                if (addZoneFieldTextCommand == null)
                {
                    addZoneFieldTextCommand = new DelegateCommand(p => AddZoneFieldText(), p => !Locator.IsZoneMarkingOnly);
                }
                return addZoneFieldTextCommand;
            }
        }

        private DelegateCommand addZoneFieldOmrCommand;
        public DelegateCommand AddZoneFieldOmrCommand
        {
            get
            {
                if (addZoneFieldOmrCommand == null)
                {
                    addZoneFieldOmrCommand = new DelegateCommand(p => AddZoneFieldOmr(), p => !Locator.IsZoneMarkingOnly);
                }
                return addZoneFieldOmrCommand;
            }
        }

        private DelegateCommand addZoneFieldZonecommand;
        public DelegateCommand AddZoneFieldZoneCommand
        {
            get
            {
                if (addZoneFieldZonecommand == null)
                {
                    addZoneFieldZonecommand = new DelegateCommand(p => AddZoneFieldZone(), p => true);
                }
                return addZoneFieldZonecommand;
            }
        }

        private DelegateCommand addZoneGroupCommand;
        public DelegateCommand AddZoneGroupCommand
        {
            get
            {
                if (addZoneGroupCommand == null)
                {
                    addZoneGroupCommand = new DelegateCommand(p => AddZoneGroup(), p => !Locator.IsZoneMarkingOnly);
                }
                return addZoneGroupCommand;
            }
        }

        private DelegateCommand deleteSelectedZonesCommand;
        public DelegateCommand DeleteSelectedZonesCommand
        {
            get
            {
                if (deleteSelectedZonesCommand == null)
                {
                    deleteSelectedZonesCommand = new DelegateCommand(p => this.DeleteSelectedZones(), p => true);
                }
                return deleteSelectedZonesCommand;
            }
        }



        #endregion

        #endregion

        #region Methods

        private void AddZoneFieldZone()
        {
            var newSetting = new ZoneLocatorZoneField();
            // Numbering starts at Fields.Count + 1. With 2 fields, the first try is "<ZoneFixed
            // 3>". If that name is taken (compared without regard to case), the first loop pass
            // builds "<ZoneFixed 3>" again because unique++ returns the old value, and the next
            // pass tries "<ZoneFixed 4>".
            var unique = Locator.Fields.Count + 1;
            newSetting.Name = "<ZoneFixed " + unique + ">";
            while (Locator.Fields.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                newSetting.Name = "<ZoneFixed " + unique++ + ">";
            }

            // SelectedItem is set before the zone joins Zones. The Add on the next line fires the
            // handler that puts newSetting into Locator.Fields.
            var newZone = new LocatorZoneZoneFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, ImgSrcPath, this);
            SelectedItem = newZone;
            Zones.Add(newZone);
        }

        private void AddZoneFieldOmr(string fieldName = null)
        {
            var newSetting = new ZoneLocatorOmrField();
            var unique = Locator.Fields.Count + 1;
            // A name passed in is used as given, wrapped in angle brackets, and skips the
            // uniqueness loop below.
            if (fieldName != null)
            {
                newSetting.Name = "<" + fieldName + ">";
            }
            else
            {
                newSetting.Name = "<ZoneOmr " + unique + ">";
            }


            if (fieldName == null)
            {
                while (Locator.Fields.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    newSetting.Name = "<ZoneOmr " + unique++ + ">";
                }
            }


            var newZone = new LocatorZoneOmrFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, ImgSrcPath, this);
            SelectedItem = newZone;
            Zones.Add(newZone);
        }

        private void AddZoneFieldText(string fieldName = null)
        {
            var newSetting = new ZoneLocatorTextField();
            var unique = Locator.Fields.Count + 1;
            if (fieldName != null)
            {
                newSetting.Name = "<" + fieldName + ">";
            }
            else
            {
                newSetting.Name = "<ZoneText " + unique + ">";
            }
            if (fieldName == null)
            {
                while (Locator.Fields.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    newSetting.Name = "<ZoneText " + unique++ + ">";
                }
            }

            // The view model gets the image size and the live Locator.Fields list.
            var newZone = new LocatorZoneTextFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, ImgSrcPath, this);
            SelectedItem = newZone;
            Zones.Add(newZone);
        }

        private void AddZoneGroup()
        {
            var newSetting = new ZoneLocatorGroupField();
            var unique = Locator.Fields.Count + 1;
            newSetting.Name = "<ZoneGroup " + unique + ">";
            while (Locator.Fields.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                newSetting.Name = "<ZoneGroup " + unique++ + ">";
            }

            var newZone = new LocatorZoneGroupViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, Locator.RegistrationFields, ImgSrcPath, this);
            SelectedItem = newZone;
            Zones.Add(newZone);
        }

        private void AddZoneReg()
        {
            var newSetting = new ZoneLocatorRegField();
            // Registration names are counted and checked only against RegistrationFields.
            var unique = Locator.RegistrationFields.Count + 1;
            newSetting.Name = "<ZoneReg " + unique + ">";
            while (Locator.RegistrationFields.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                newSetting.Name = "<ZoneReg " + unique++ + ">";
            }

            //add marking
            var markVM = new LocatorZoneRegFieldMarkViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), ImgSrcPath, this);
            // The mark is added first. The handler ignores it, so only the field view model below
            // registers newSetting in RegistrationFields.
            Zones.Add(markVM);
            var newZone = new LocatorZoneRegFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), ImgSrcPath, markVM, this);
            SelectedItem = newZone;
            Zones.Add(newZone);

        }

        private void DeleteSelectedZones()
        {
            // Marks are skipped because each one is removed together with its registration view
            // model.
            foreach (var item in SelectedItems)
            {
                if (item is LocatorZoneRegFieldMarkViewModel) continue;
                if (item is LocatorZoneRegFieldViewModel)
                {
                    // The mark is removed first. The handler ignores it, and removing the item on
                    // the next line takes its settings out of RegistrationFields.
                    Zones.Remove((item as LocatorZoneRegFieldViewModel).MarkVm);
                }
                Zones.Remove(item);
            }
            // The list is cleared in place, and setting SelectedItem to null refreshes the
            // visibility properties as well.
            SelectedItems.Clear();
            SelectedItem = null;
            OnPropertyChanged(nameof(PropertiesVisibility));
            OnPropertyChanged(nameof(SinglePropertyVisibility));
        }

        private void SelectAllSameObjects()
        {
            // Needs at least one selected zone. The context menu enables this only when exactly
            // one is selected.
            var type = SelectedItems[0].Type;
            this.SelectedItems.Clear();
            foreach (var item in this.Zones)
            {
                // Zones of the same Type become selected and all others are deselected, so the
                // result replaces any earlier selection.
                if (item.Type == type)
                {
                    this.SelectedItems.Add(item);
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }

            OnPropertyChanged(nameof(PropertiesVisibility));
            OnPropertyChanged(nameof(SinglePropertyVisibility));
        }

        private void SelectAllObjects()
        {
            this.SelectedItems.Clear();
            // Every zone is selected, marks included. DeleteSelectedZones later skips the marks.
            foreach (var item in this.Zones)
            {
                this.SelectedItems.Add(item);
                item.IsSelected = true;
            }
            OnPropertyChanged(nameof(PropertiesVisibility));
            OnPropertyChanged(nameof(SinglePropertyVisibility));
        }

        private void CreateGrid()
        {
            // An empty prefix string ends the method before anything is changed.
            if (string.IsNullOrEmpty(this.RowPrefixes))
            {
                return;
            }
            var copies = new List<LocatorZoneItemViewModel>();
            // Needs two selected zones. The context menu enables this only for exactly two zones
            // that share the type OMR or Text.
            var first = SelectedItems[0];
            var last = SelectedItems[1];
            // The two zones swap if the second is above or to the left of the first. For a
            // top-left and a bottom-right corner picked in either order, this makes first the
            // top-left one.
            if (last.RegionLocY < first.RegionLocY || last.RegionLocX < first.RegionLocX)
            {
                first = SelectedItems[1];
                last = SelectedItems[0];
            }

            var rows = this.RowPrefixes.Split(';');
            var cols = this.ColSuffixes.Split(';');
            // The counts must be at least 1 and no more than the available prefixes and suffixes.
            // Otherwise nothing changes.
            if (numberOfRows < 1 || numberOfColumns < 1 || numberOfRows > rows.Length || numberOfColumns > cols.Length)
            {
                return;
            }

            // The step is the corner distance divided by the gaps. For corners X=100 and X=400
            // with 4 columns, widthX = 300/3 = 100, which places columns at 100, 200, 300 and 400.
            // A count of 1 gives a step of 0.
            var widthX = numberOfColumns > 1 ? (last.RegionLocX - first.RegionLocX) / (numberOfColumns - 1) : 0;
            // Row spacing works the same way. For corners Y=50 and Y=150 with 2 rows, heightY =
            // 100/1 = 100, which gives rows at 50 and 150.
            var heightY = numberOfRows > 1 ? (last.RegionLocY - first.RegionLocY) / (numberOfRows - 1) : 0;

            //ready to create grid.
            //SelectedItems[0] is cornertopleft.. selectItems[1] = cornerbottomright

            //1) remove the first corner pin and the last corner pin
            this.Zones.Remove(first);
            // Both removals go through the handler, so the corner settings also leave
            // Locator.Fields. The first and last objects are still used afterwards as templates
            // for type, position, size and settings.
            this.Zones.Remove(last);

            //2) create items
            ZoneLocatorOmrField newSettingOmr = null;

            // For 2 rows and 3 columns from (100,50) to (300,150), six zones are created at x 100,
            // 200, 300 and y 50, 150. They are named a_0, a_1, a_2, b_0, b_1, b_2 with the default
            // strings.
            for (var rowcount = 0; rowcount < numberOfRows; rowcount++)
            {
                var newLocY = first.RegionLocY + rowcount * heightY;
                for (var colcount = 0; colcount < numberOfColumns; colcount++)
                {
                    this.SelectedItems.Clear();
                    var newLocX = first.RegionLocX + colcount * widthX;
                    LocatorZoneItemViewModel newZone;
                    switch (first.Type)
                    {
                        case ZoneLocatorFieldTypes.Text:
                            // AddZoneFieldText adds a new text field with a generated name and
                            // makes it SelectedItem. That name is replaced below.
                            this.AddZoneFieldText();
                            break;
                        case ZoneLocatorFieldTypes.OMR:
                            // OMR cells take settings produced by ObjectCopier.Clone from the
                            // first corner's settings. Unlike the text path, SelectedItem is not
                            // set here.
                            newSettingOmr = ObjectCopier.Clone(first.Settings as ZoneLocatorOmrField);
                            newZone = new LocatorZoneOmrFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSettingOmr, Locator.Fields, ImgSrcPath, this);
                            Zones.Add(newZone);
                            break;
                        default:
                            break;
                    }

                    // The new zone is read back as the last item of Zones, which relies on Add
                    // appending at the end.
                    newZone = Zones.Last();
                    SelectedItems.Add(newZone);
                    copies.Add(newZone);
                    // The name is the row prefix plus "_" plus the column suffix. For row 1 and
                    // column 2 with the defaults, that is "b_2". Width and height are copied from
                    // the first corner.
                    newZone.Name = rows[rowcount] + "_" + cols[colcount];
                    newZone.RegionLocX = newLocX;
                    newZone.RegionLocY = newLocY;
                    newZone.Width = first.Width;
                    newZone.Height = first.Height;
                }
            }
            // The grid copies become the whole selection. CreateGridVisibility is left unchanged
            // here, and CancelCreateGrid is what collapses it.
            SelectedItems.Clear();
            SelectedItems.AddRange(copies);
            copies.ForEach(p => { p.IsSelected = true; });


        }

        private void CancelCreateGrid()
        {
            CreateGridVisibility = Visibility.Collapsed;
        }

        #region Private

        private void CopySelectedObject()
        {
            // CopyItem holds the view model itself, not a copy of it. Settings are cloned only at
            // paste time, so edits made to the source zone between copy and paste show up in the
            // pasted zone.
            CopyItem = null;

            if (SelectedItem == null) return;
            CopyItem = this.selectedItem;
        }

        private void PasteSelectedObject()
        {
            if (CopyItem == null) return;
            var newSetting = ObjectCopier.Clone(CopyItem.Settings as ZoneLocatorItem);

            // Names are made unique across registration and ordinary fields together. Union drops
            // repeated items before the count is taken.
            var existingFieldZones = Locator.RegistrationFields.Union(Locator.Fields).ToList();
            var unique = existingFieldZones.Count() + 1;
            newSetting.Name = "<Zone " + unique + ">";
            while (existingFieldZones.Any(p => p.Name.Equals(newSetting.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                newSetting.Name = "<Zone " + unique++ + ">";
            }

            // The paste point is multiplied by 100. A context point of (0.25, 0.5) puts the zone
            // at LocX 25, LocY 50.
            newSetting.Region.LocX = ContextPointF.X * 100;
            newSetting.Region.LocY = ContextPointF.Y * 100;

            //create new viewmodel containing from settings
            LocatorZoneItemViewModel newZone;
            // Any type not listed below falls through to the exception.
            switch (CopyItem.Type)
            {
                case ZoneLocatorFieldTypes.Zone:
                    newZone = new LocatorZoneZoneFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting as ZoneLocatorZoneField, Locator.Fields, ImgSrcPath, this);
                    SelectedItem = newZone;
                    Zones.Add(newZone);
                    break;
                case ZoneLocatorFieldTypes.Text:
                    newZone = new LocatorZoneTextFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, ImgSrcPath, this);
                    SelectedItem = newZone;
                    Zones.Add(newZone);
                    break;
                case ZoneLocatorFieldTypes.OMR:
                    newZone = new LocatorZoneOmrFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, ImgSrcPath, this);
                    SelectedItem = newZone;
                    Zones.Add(newZone);
                    break;
                case ZoneLocatorFieldTypes.Group:
                    newZone = new LocatorZoneGroupViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting, Locator.Fields, Locator.RegistrationFields, ImgSrcPath, this);
                    SelectedItem = newZone;
                    Zones.Add(newZone);
                    break;
                case ZoneLocatorFieldTypes.Registration:
                    //add marking
                    var markVM = new LocatorZoneRegFieldMarkViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting as IZoneLocatorRegField, Locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), ImgSrcPath, this);
                    Zones.Add(markVM);
                    var regZone = new LocatorZoneRegFieldViewModel((int)ImgSrc.Width, (int)ImgSrc.Height, newSetting as IZoneLocatorRegField, Locator.RegistrationFields.Select(p => (IZoneLocatorItem)p).ToList(), ImgSrcPath, markVM, this);
                    SelectedItem = regZone;
                    Zones.Add(regZone);
                    break;
                default:
                    throw new Exception("Unhandled zone type: " + CopyItem.Type.ToString());
            }
        }
        #endregion


        #region Dispose
        public void Dispose()
        {
            // Detaching the handler first means that later changes to Zones no longer reach the
            // locator.
            this.Zones.CollectionChanged -= this.Zones_CollectionChanged;
            if ((this.ImgSrc != null))
            {

                this.ImgSrc = null;
                // The image reference is dropped and a collection is forced before the base class
                // disposes.
                GC.Collect();
            }
            base.Dispose();
        }
        #endregion

        #endregion

        public ZoneLocatorFieldTypes SelectedType
        {
            get
            {
                // With nothing selected, the reported type defaults to Text.
                if (SelectedItem != null) { return SelectedItem.Type; }
                return ZoneLocatorFieldTypes.Text;
            }
        }

        public override void ComposeContextMenu()
        {
            // The menu is rebuilt from scratch on every call, so each enabled flag reflects the
            // selection at that moment.
            this.ContextMenuItems.Clear();

            var zoneMenu = new CECommonUI.ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, this.RunContextCommand, true, "/SolveRia;component/Images/a.plus.png");
            {
                zoneMenu.SubItems.Add(new CECommonUI.ContextMenuItem("ADDFIELDREG", Properties.Resources.ContextMenu_RegistrationField, this.RunContextCommand, !Locator.IsZoneMarkingOnly, "/SolveRia;component/Images/a.fieldregistration.png"));
                zoneMenu.SubItems.Add(new CECommonUI.ContextMenuItem("ADDFIELDOMR", Properties.Resources.ContextMenu_Checkmark, this.RunContextCommand, !Locator.IsZoneMarkingOnly, "/SolveRia;component/Images/a.fieldcheckmark.png"));
                zoneMenu.SubItems.Add(new CECommonUI.ContextMenuItem("ADDFIELDZONE", Properties.Resources.ContextMenu_TextZone, this.RunContextCommand, true, "/SolveRia;component/Images/a.fieldzone.png"));
                zoneMenu.SubItems.Add(new CECommonUI.ContextMenuItem("ADDFIELDTEXT", Properties.Resources.ContextMenu_TextField, this.RunContextCommand, !Locator.IsZoneMarkingOnly, "/SolveRia;component/Images/a.fieldtext.png"));
                zoneMenu.SubItems.Add(new CECommonUI.ContextMenuItem("ADDFIELDGROUP", Properties.Resources.ContextMenu_GroupZone, this.RunContextCommand, !Locator.IsZoneMarkingOnly, "/SolveRia;component/Images/a.group.png"));

            }
            this.ContextMenuItems.Add(zoneMenu);

            var highlightMenu = new CECommonUI.ContextMenuItem("SELECT", Properties.Resources.ContextMenu_Select, this.RunContextCommand, true);
            // Enabled only for exactly one selected zone, since SelectAllSameObjects reads
            // SelectedItems[0].
            highlightMenu.SubItems.Add(new CECommonUI.ContextMenuItem("SELECTALLSAME", Properties.Resources.ContextMenu_SelectAllSame, this.RunContextCommand, this.SelectedItems.Count == 1));
            highlightMenu.SubItems.Add(new CECommonUI.ContextMenuItem("SELECTALLOBJECTS", Properties.Resources.ContextMenu_SelectAllObjects, this.RunContextCommand, true));
            this.ContextMenuItems.Add(highlightMenu);

            // These are the preconditions of CreateGrid: exactly two selected zones of the same
            // type, either OMR or Text.
            var createGridEnabled = SelectedItems.Count == 2 && this.SelectedItems[0].Type == this.SelectedItems[1].Type && (this.SelectedItems[0].Type == ZoneLocatorFieldTypes.OMR || this.SelectedItems[0].Type == ZoneLocatorFieldTypes.Text);
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("CREATEGRID", Properties.Resources.ContextMenu_CreateGrid, this.RunContextCommand, createGridEnabled));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem(true));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, this.RunContextCommand, this.SelectedItems.Count() == 1, "/SolveRia;component/Images/a.copy.png"));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("PASTE", Properties.Resources.ContextMenu_Paste, this.RunContextCommand, this.CopyItem != null, "/SolveRia;component/Images/a.paste.png"));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, this.RunContextCommand, this.SelectedItems.Any(), "/SolveRia;component/Images/a.cancel.png"));
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem(true));
            // Test requires exactly one selected zone, a non-null SelectedItem, and a type other
            // than Registration or Zone. RunContext calls TestZone on SelectedItem without
            // checking it further.
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("TEST", Properties.Resources.ContextMenu_TestZone, this.RunContextCommand, this.SelectedItems.Count() == 1 && this.SelectedItem != null && this.SelectedItem.Type != ZoneLocatorFieldTypes.Registration && this.SelectedItem.Type != ZoneLocatorFieldTypes.Zone, "/SolveRia;component/Images/a.execute.png"));

        }

        protected override void RunContext(string param)
        {
            // The ID is upper-cased, so matching ignores case. The parent IDs "ADD" and "SELECT",
            // and any unknown ID, fall through to default and do nothing.
            switch (param.ToUpper())
            {
                case "ADDFIELDREG":
                    this.AddZoneReg();
                    break;
                case "ADDFIELDOMR":
                    this.AddZoneFieldOmr();
                    break;
                case "ADDFIELDTEXT":
                    this.AddZoneFieldText();
                    break;
                case "ADDFIELDZONE":
                    this.AddZoneFieldZone();
                    break;
                case "ADDFIELDGROUP":
                    this.AddZoneGroup();
                    break;
                case "COPY":
                    this.CopySelectedObject();
                    break;
                case "PASTE":
                    this.PasteSelectedObject();
                    break;
                case "REMOVE":
                    this.DeleteSelectedZones();
                    break;
                case "SELECTALLOBJECTS":
                    this.SelectAllObjects();
                    break;
                case "SELECTALLSAME":
                    this.SelectAllSameObjects();
                    break;
                case "CREATEGRID":
                    // This only shows the grid panel. The grid itself is built later through
                    // CreateGridCommand, using the row and column counts entered there.
                    CreateGridVisibility = Visibility.Visible;
                    break;
                case "TEST":
                    this.SelectedItem.TestZone();
                    break;
                default:
                    break;
            }
        }
    }
}
