using CECommon.Interfaces;
using CECommonUI;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Editor of a zone locator: its text and registration zones, the template dialog that draws
    /// them on the template image, and the test that reads them.
    /// </summary>
    public class ZoneLocatorViewModel : BaseFormatLocatorViewModel
    {
        private DelegateCommand editTemplateCommand;

        public ZoneLocatorViewModel(BaseLocator locator) : base(locator)
        {
            LocatorZoneFieldsVm = new LocatorZoneFieldsViewModel(Settings);
            LocatorZoneRegFieldsVm = new LocatorZoneRegFieldsViewModel(Settings);
        }

        public ZoneLocator Settings => Locator as ZoneLocator;

        public LocatorZoneFieldsViewModel LocatorZoneFieldsVm { get; }

        public LocatorZoneRegFieldsViewModel LocatorZoneRegFieldsVm { get; }

        public string TemplateFileName
        {
            get { return Settings.TemplateFileName; }
            set { Settings.TemplateFileName = value; OnPropertyChanged("TemplateFileName"); }
        }

        public bool IsZoneMarkingOnly
        {
            get { return Settings.IsZoneMarkingOnly; }
            set { Settings.IsZoneMarkingOnly = value; OnPropertyChanged("IsZoneMarkingOnly"); }
        }

        /// <summary>
        /// The zones with the values of the last test.
        /// </summary>
        public RadObservableCollection<IZoneLocatorItem> FieldResults { get; } = new RadObservableCollection<IZoneLocatorItem>();

        /// <summary>
        /// Opens the template dialog on the template image (chosen first when there is none).
        /// </summary>
        public DelegateCommand EditTemplateCommand
        {
            get
            {
                return editTemplateCommand ??= new DelegateCommand(p =>
                {
                    BrowseHandler browse = new BrowseHandler();
                    if (string.IsNullOrEmpty(TemplateFileName) && browse.OpenFileDialog())
                        TemplateFileName = browse.SelectedLocation;
                    if (string.IsNullOrEmpty(TemplateFileName))
                        return;
                    ZoneLocatorTemplateDialog dialog = new ZoneLocatorTemplateDialog { DataContext = new ZoneLocatorTemplateDialogViewModel(Settings, TemplateFileName), Owner = Application.Current.Windows[0] };
                    dialog.ShowDialog();
                    OnPropertyChanged("LocatorZoneFieldsVm");
                    OnPropertyChanged("LocatorZoneRegFieldsVm");
                });
            }
        }

        protected override void ProcessTestFile()
        {
            base.ProcessTestFile();
            FieldResults.Clear();
            FieldResults.AddRange(Settings.Fields);
        }
    }
}
