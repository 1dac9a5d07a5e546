/*
 * Binds an image-cleanup settings profile to a WPF and Telerik UI and runs trial cleanups with it.
 * The main view model presents each field of the CleanupSettings object held as SelectedProfile as
 * a property that raises change notifications, and supplies option lists for the pickers. Editing
 * a predefined process works on a clone wrapped in a PredefProcessViewModel subclass, which is
 * written back only when the modal dialog is accepted. ProcessTestFile creates a fresh cts for
 * each run, cleans one file on a worker thread, and toggles IsBusy around the work.
 */
using CECommon;
using CEActImageCleanup.Settings;
using CEActImageCleanup.Settings.Filters;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows;

using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;
using Telerik.Windows;

namespace SolveRia
{
    public class ImageCleanupSettingsViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// Fills RotationList with the four right-angle turns 0, 90, 180 and 270, which are the
        /// rotation choices offered to the view.
        /// </summary>
        public ImageCleanupSettingsViewModel(CECommon.Settings.SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            RotationList = new List<int>();
            RotationList.Add(0);
            RotationList.Add(90);
            RotationList.Add(180);
            RotationList.Add(270);
        }

        /// <summary>
        /// The getter casts SelectedProfile directly, so it throws InvalidCastException unless the
        /// profile is a CleanupSettings, and every property below depends on it. The setter raises
        /// only the "Settings" notification, not the names of the individual fields.
        /// </summary>
        public CleanupSettings Settings
        {
            get { return (CleanupSettings)SelectedProfile; }
            set 
            { 
                SelectedProfile = (CECommon.Settings.SettingsProfile)value;
                base.OnPropertyChanged("Settings"); 
            }
        }
        
        
        public ImageColorModes ImageColorMode
        {
            get { return Settings.ImageColorMode;}
            set { Settings.ImageColorMode = value; this.OnPropertyChanged("ImageColorMode"); }
        }

        /// <summary>
        /// Reads through ConvertMonoSettings, so that sub-object must be non-null before the view
        /// binds here.
        /// </summary>
        public MonoConversionModes MonoConversionMode
        {
            get { return Settings.ConvertMonoSettings.MonoConversionMode; }
            set { Settings.ConvertMonoSettings.MonoConversionMode = value; this.OnPropertyChanged("MonoConversionMode"); }
        }
        
        public PredefinedProcessTypes PredefinedProcessType
        {
            get { return Settings.PredefinedProcessType; }
            set 
            {
                // Acts only on a real change. After storing the type it re-queries the edit
                // command's CanExecute, so the edit button's enabled state is evaluated again.
                if (Settings.PredefinedProcessType != value)
                {
                    Settings.PredefinedProcessType = value;
                    base.OnPropertyChanged("PredefinedProcess");
                    EditPredefinedProcessCommand.InvalidateCanExecute();
                }
            }
        }
        
        /// <summary>
        /// The three booleans form a radio group over the single CleanupProcess value. Setting one
        /// to true selects its mode, and setting false changes nothing. All three names are raised
        /// so the other two buttons refresh. For example, setting IsCleanupProcessCmdLine to true
        /// stores CmdLine, and the Internal and Predefined getters then return false.
        /// </summary>
        public Boolean IsCleanupProcessInternal
        {
            get { return Settings.CleanupProcess == CleanupProcess.Internal; }
            set
            {
                if (value) Settings.CleanupProcess = CleanupProcess.Internal;
                OnPropertyChanged("IsCleanupProcessCmdLine");
                OnPropertyChanged("IsCleanupProcessInternal");
                OnPropertyChanged("IsCleanupProcessPredefined");
            }
        }
        public Boolean IsCleanupProcessPredefined
        {
            get { return Settings.CleanupProcess == CleanupProcess.Predefined; }
            set 
            {
                if (value) Settings.CleanupProcess = CleanupProcess.Predefined;
                OnPropertyChanged("IsCleanupProcessCmdLine");
                OnPropertyChanged("IsCleanupProcessInternal");
                OnPropertyChanged("IsCleanupProcessPredefined");
            }
        }
        public Boolean IsCleanupProcessCmdLine
        {
            get { return Settings.CleanupProcess == CleanupProcess.CmdLine; }
            set 
            {
                if (value) Settings.CleanupProcess = CleanupProcess.CmdLine;
                OnPropertyChanged("IsCleanupProcessCmdLine");
                OnPropertyChanged("IsCleanupProcessInternal");
                OnPropertyChanged("IsCleanupProcessPredefined");
            }
        }

        /// <summary>
        /// Plain pass-through. Nothing here checks that a lower limit stays at or below its upper
        /// limit.
        /// </summary>
        public int ResampleDpiLowerLimit
        {
            get {return Settings.ResampleDpiLowerLimit; }
            set { Settings.ResampleDpiLowerLimit = value; OnPropertyChanged("ResampleDpiLowerLimit"); }
        }
        public int ResampleDpiUpperLimit
        {
            get { return Settings.ResampleDpiUpperLimit; }
            set { Settings.ResampleDpiUpperLimit = value; OnPropertyChanged("ResampleDpiUpperLimit"); }
        }
        public int DensityDpiLowerLimit
        {
            get { return Settings.DensityDpiLowerLimit; }
            set { Settings.DensityDpiLowerLimit = value; OnPropertyChanged("DensityDpiLowerLimit"); }
        }
        public int DensityDpiUpperLimit
        {
            get { return Settings.DensityDpiUpperLimit; }
            set { Settings.DensityDpiUpperLimit = value; OnPropertyChanged("DensityDpiUpperLimit"); }
        }
        public int Rotation
        {
            get { return Settings.Rotation; }
            set { Settings.Rotation = value; OnPropertyChanged("Rotation"); }
        }
        public int RescalePerc
        {
            get { return Settings.RescalePerc; }
            set { Settings.RescalePerc = value; OnPropertyChanged("RescalePerc"); }
        }
        public int RescaleMaxWidth
        {
            get { return Settings.RescaleMaxWidth; }
            set { Settings.RescaleMaxWidth = value; OnPropertyChanged("RescaleMaxWidth"); }
        }
        public int RescaleMaxHeight
        {
            get { return Settings.RescaleMaxHeight; }
            set { Settings.RescaleMaxHeight = value; OnPropertyChanged("RescaleMaxHeight"); }
        }
        public string CmdLineFileName
        {
            get { return Settings.CmdLineFileName; }
            set { Settings.CmdLineFileName = value; OnPropertyChanged("CmdLineFileName"); }
        }
        public string CmdLineArgs
        {
            get { return Settings.CmdLineArgs; }
            set { Settings.CmdLineArgs = value; OnPropertyChanged("CmdLineArgs"); }
        }

        /// <summary>
        /// Each toggle reads and writes IsEnabled on a filter sub-object of the settings, so that
        /// filter object must exist.
        /// </summary>
        public bool BlackBorderRemoval
        {
            get { return Settings.BlackBorderRemoval.IsEnabled; }
            set { Settings.BlackBorderRemoval.IsEnabled = value; OnPropertyChanged("BlackBorderRemoval"); }
        }
        public bool Deshade
        {
            get { return Settings.Deshade.IsEnabled; }
            set { Settings.Deshade.IsEnabled = value; OnPropertyChanged("Deshade"); }
        }
        public bool Deskew
        {
            get { return Settings.Deskew.IsEnabled; }
            set { Settings.Deskew.IsEnabled = value; OnPropertyChanged("Deskew"); }
        }
        public bool Despeckle
        {
            get { return Settings.Despeckle.IsEnabled; }
            set { Settings.Despeckle.IsEnabled = value; OnPropertyChanged("Despeckle"); }
        }
        public bool HorizontalLineRemoval
        {
            get { return Settings.HorLineRemoval.IsEnabled; }
            set { Settings.HorLineRemoval.IsEnabled = value; OnPropertyChanged("HorizontalLineRemoval"); }
        }
        public bool StreakRemoval
        {
            get { return Settings.StreakRemoval.IsEnabled; }
            set { Settings.StreakRemoval.IsEnabled = value; OnPropertyChanged("StreakRemoval"); }
        }
        public bool VerticalLineRemoval
        {
            get { return Settings.VertLineRemoval.IsEnabled; }
            set { Settings.VertLineRemoval.IsEnabled = value; OnPropertyChanged("VerticalLineRemoval"); }
        }


        /// <summary>
        /// Produces value and description pairs for every ImageColorModes member, for binding to a
        /// combo box.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ImageColorModesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<ImageColorModes>(); }
        }
        /// <summary>
        /// Offers only AdvancedDithering and ErrorDiffusion rather than the whole enum. Each entry
        /// uses the enum name as both key and display text, and a new set is built on every read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> MonoConversionModesList
        {
            get 
            {
                HashSet<KeyValuePair<String, String>> list = new HashSet<KeyValuePair<String, String>>();
                var mode = MonoConversionModes.AdvancedDithering;
                list.Add(new KeyValuePair<string, string>(mode.ToString(), mode.ToString()));
                mode = MonoConversionModes.ErrorDiffusion;
                list.Add(new KeyValuePair<string, string>(mode.ToString(), mode.ToString()));
                
                return list; 
            }
        }
        public IEnumerable<KeyValuePair<string, string>> PredefinedProcessTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<PredefinedProcessTypes>(); }
        }
        public List<int> RotationList { get; set; }

        /// <summary>
        /// Created lazily on first access and reused afterwards. CanExecute requires a non-null
        /// PredefinedProcess whose HasSettings is true.
        /// </summary>
        private DelegateCommand editPredefinedProcessCommand;
        public DelegateCommand EditPredefinedProcessCommand
        {
            get
            {
                if (editPredefinedProcessCommand == null)
                {
                    editPredefinedProcessCommand = new DelegateCommand((p) => EditPredefinedProcess(),
                    (p) => { return Settings.PredefinedProcess != null && Settings.PredefinedProcess.HasSettings; });
                }
                return editPredefinedProcessCommand;
            }
        }
        private void EditPredefinedProcess()
        {
            PredefProcessViewModel viewModel = null;
            // The dialog edits a clone, so cancelling leaves the live settings untouched.
            PredefinedProcess model = ObjectCopier.Clone(Settings.PredefinedProcess);
            // None opens no dialog, and LzwContrast gets its own view model. Any other type
            // throws, so a new type needs a case here.
            switch (PredefinedProcessType)
            {
                case PredefinedProcessTypes.None:
                    break;
                case PredefinedProcessTypes.LzwContrast:
                    viewModel = new PredefLzwContrastViewModel(model);
                    break;
                default:
                    throw new Exception("Unhandled PredefinedProcessType: " + PredefinedProcessType.ToString());
            }
            if (viewModel != null)
            {
                PredefProcessDialog dialog = new PredefProcessDialog();
                PredefProcessDialogViewModel dialogVM = new PredefProcessDialogViewModel(viewModel);
                dialog.DataContext = dialogVM;
                dialog.Owner = (ContentControl)Application.Current.Windows[0];
                dialog.ShowDialog();
                // DialogResult is nullable; a null result counts as false and the edits are
                // discarded.
                if (dialog.DialogResult.GetValueOrDefault())
                {
                    // Replaces the stored process with the edited clone held by the view model.
                    Settings.PredefinedProcess = viewModel.Settings;
                }
            }
        }

        #region Browse Test File
        protected override void BrowseTestFile()
        {
            BrowseHandler browseHandler = new BrowseHandler();
            browseHandler.DefaultFilter = "Image Files (*.jpg *.tif *.png)|*.jpg;*.jpeg;*.tif;*.tiff;*.png";
            // The dialog starts in the current test file's folder only when a name is set and that
            // folder still exists; otherwise the handler keeps its default.
            if (!String.IsNullOrWhiteSpace(TestFileName) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(TestFileName)))
            {
                browseHandler.InitialDirectory = System.IO.Path.GetDirectoryName(TestFileName);
            }
            if (browseHandler.OpenFileDialog())
            {
                TestFileName = browseHandler.SelectedLocation;
            }
        }
        #endregion

        #region Test Process File
        /// <summary>
        /// Because the method is async void, no caller can observe its failures, so every exception
        /// is caught and reported inside.
        /// </summary>
        protected override async void ProcessTestFile()
        {
            try
            {
                // A new token source is made per run and disposed in the finally block, so a
                // cancellation applies only to the run in progress.
                cts = new CancellationTokenSource();
                // The Progress object is created on the calling thread, so SendMessage callbacks
                // are posted back through that thread's synchronization context rather than
                // running on the worker.
                Progress<CECommon.Structures.ProgressMessage> progress = new Progress<CECommon.Structures.ProgressMessage>
                    (data =>
                    {
                        SendMessage(data);
                    });
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                IsBusy = true;
                String destFile = "";
                // The token given to Task.Run only prevents a task that has not started yet.
                // Cancellation during the cleanup depends on the cleaner observing the same token.
                await Task.Run(() =>
                {
                    CEActImageCleanup.ImageCleaner cleaner = new CEActImageCleanup.ImageCleaner(progress, 0, cts.Token);
                    // Cleans a one-item list and keeps the first returned path. First throws on an
                    // empty result, which the general catch reports.
                    destFile = cleaner.PerformCleanup(new List<string>() { TestFileName }, Settings).First();
                    IsBusy = false;
                },cts.Token);
                sw.Stop();

                // Converts milliseconds to seconds for the message, so 2500 ms is shown as 2.5.
                MessageHandler.SendPopupMessage(Properties.Resources.Message_ProcessingFileComplete_Title,
                    String.Format(Properties.Resources.Message_ProcessingFileComplete, sw.ElapsedMilliseconds / 1000.0f));

                // UseShellExecute opens the cleaned file with whatever application the shell
                // associates with its type.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = destFile, UseShellExecute = true });
            }
            catch (OperationCanceledException)
            {
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (AggregateException ex)
            {
                // Cancellation can also arrive wrapped in an AggregateException, which is reported
                // the same way as a direct cancellation.
                if (ex.InnerException is OperationCanceledException)
                    MessageHandler.SendMessage("Task cancelled");
                else
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_CleanupFile_Title, ex.Message);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_CleanupFile_Title, ex.Message);
            }
            finally
            {
                // Runs on success, cancellation and error alike, so the busy state is always
                // cleared at the end.
                cts.Dispose();
                IsBusy = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Gives the dialog typed access to the LZW-with-contrast parameters stored in the base
    /// Settings.
    /// </summary>
    public class PredefLzwContrastViewModel : PredefProcessViewModel
    {
        public PredefLzwContrastViewModel(PredefinedProcess settings) : base(settings)
        {
            Header = "LZW with contrast Settings";
        }
        public CEActImageCleanup.Settings.Filters.PredefLzwContrast Settings
        {
            // The "as" cast yields null when the model is another process type, and the property
            // accessors below would then throw NullReferenceException.
            get { return base.Settings as CEActImageCleanup.Settings.Filters.PredefLzwContrast; }
        }

        /// <summary>
        /// Contrast, MidPoint, CompressionQuality and Depth write straight into the model with no
        /// range checks in this class.
        /// </summary>
        public int Contrast
        {
            get { return Settings.Contrast; }
            set { Settings.Contrast = value; OnPropertyChanged("Contrast"); }
        }
        public int MidPoint
        {
            get { return Settings.MidPoint; }
            set { Settings.MidPoint = value; OnPropertyChanged("MidPoint"); }
        }
        public int CompressionQuality
        {
            get { return Settings.CompressionQuality; }
            set { Settings.CompressionQuality = value; OnPropertyChanged("CompressionQuality"); }
        }
        public int Depth
        {
            get { return Settings.Depth; }
            set { Settings.Depth = value; OnPropertyChanged("Depth"); }
        }



    }

    // This is the base class for the predefined process view models, contains the base CEActImageCleanup.Settings.Filters.PredefinedProcess class as a Settings property
    public class PredefProcessViewModel : ViewModelBase
    {
        /// <summary>
        /// Keeps the given process object as-is; in EditPredefinedProcess this is the clone, so
        /// edits stay isolated until accepted.
        /// </summary>
        public PredefProcessViewModel(PredefinedProcess settings)
        {
            Settings = settings;
        }
        public PredefinedProcess Settings { get; set;}    

        /// <summary>
        /// Title text for the dialog, set by each subclass constructor.
        /// </summary>
        public String Header { get; set;}
    }
}
