/*
 * Holds the view models behind a conversion settings profile. ConvertSettingsViewModel keeps the
 * chosen source formats and the one currently selected. Whenever the selection or its conversion
 * format changes, RefreshSettings builds a child view model for that conversion format (PDF, TIF,
 * CSV, JPG or script). TypeSettingsViewModel and its PDF and TIFF subclasses write every bound
 * value straight into a TypeSettings object. They read the parent's selected format to decide
 * visibility and which password list to fill, so they need a ConvertSettingsViewModel parent with
 * a format selected. ProcessTestFile converts a test file on a worker task and opens the first
 * output with the shell.
 */
using CEActFileConverter;
using CEActFileConverter.Settings;
using CECommon;
using CECommon.Enums;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using SolveRia.Properties;
using CEActFileConverter.Extensions;
using System.Windows;
using System.Windows.Threading;

namespace SolveRia
{
    /// <summary>
    /// Gives a PdfSettings object two profile pickers, one for image cleanup and one for PDF
    /// export, each built once in the constructor.
    /// </summary>
    public class PdfSettingsViewModel : TypeSettingsViewModel
    {
        public PdfSettingsViewModel(PdfSettings settings, TreeViewItemViewModel parent) :
            base(settings, parent)
        {

            // Each picker gets a title, the shared profile collection, the value currently stored
            // in the settings and the view model type used to edit a profile; the settings object
            // and this are passed along too.
            ImageCleanupSettingsVm = new ProfileStringSelectViewModel(
                Resources.ImageCleanUpView_Title,
                CEImport.Settings.ProfilesCollection.ImageCleanupSettingsProfiles,
                settings.ImageCleanupSettings, typeof(ImageCleanupSettingsViewModel), settings, this);

            PdfExportSettingsVm = new ProfileStringSelectViewModel(
                Resources.PDFExportSettings_Title,
                CEImport.Settings.ProfilesCollection.PdfExportSettingsProfiles,
                settings.PdfExportSettings, typeof(PdfExportSettingsViewModel), settings, this);
        }

        /// <summary>
        /// Hides the base member with a cast of BaseSettings; because it uses "as", it yields null
        /// when BaseSettings is not a PdfSettings.
        /// </summary>
        public new PdfSettings Settings => BaseSettings as PdfSettings;

        private ProfileStringSelectViewModel imageCleanupSettingsVm;

        public ProfileStringSelectViewModel ImageCleanupSettingsVm
        {
            get { return imageCleanupSettingsVm; }
            set
            {
                imageCleanupSettingsVm = value;
                OnPropertyChanged(nameof(ImageCleanupSettingsVm));
            }
        }



        private ProfileStringSelectViewModel pdfExportSettingsVm;

        public ProfileStringSelectViewModel PdfExportSettingsVm
        {
            get { return pdfExportSettingsVm; }
            set
            {
                pdfExportSettingsVm = value;
                OnPropertyChanged(nameof(PdfExportSettingsVm));
            }
        }
    }

    /// <summary>
    /// The TIFF counterpart of PdfSettingsViewModel, with pickers for compression and image cleanup
    /// profiles instead of PDF export.
    /// </summary>
    public class TiffSettingsViewModel : TypeSettingsViewModel
    {
        public TiffSettingsViewModel(TifSettings settings, TreeViewItemViewModel parent) : base(settings, parent)
        {
            TifCompressionSettingsVm = new ProfileStringSelectViewModel(
                Resources.CompressionSettingsView_Title,
                CEImport.Settings.ProfilesCollection.TifCompressionSettingsProfiles,
                settings.CompressionSettings, typeof(TifCompressionSettingsViewModel), settings, this);

            ImageCleanupSettingsVm = new ProfileStringSelectViewModel(
                Resources.ImageCleanUpView_Title,
                CEImport.Settings.ProfilesCollection.ImageCleanupSettingsProfiles,
                settings.ImageCleanupSettings, typeof(ImageCleanupSettingsViewModel), settings, this);
        }

        /// <summary>
        /// Yields null when BaseSettings is not a TifSettings, since the cast uses "as".
        /// </summary>
        public new TifSettings Settings => BaseSettings as TifSettings;

        private ProfileStringSelectViewModel tifCompressionSettingsVm;

        public ProfileStringSelectViewModel TifCompressionSettingsVm
        {
            get { return tifCompressionSettingsVm; }
            set
            {
                tifCompressionSettingsVm = value;
                OnPropertyChanged(nameof(TifCompressionSettingsVm));
            }
        }        

        private ProfileStringSelectViewModel imageCleanupSettingsVm;

        public ProfileStringSelectViewModel ImageCleanupSettingsVm
        {
            get { return imageCleanupSettingsVm; }
            set
            {
                imageCleanupSettingsVm = value;
                OnPropertyChanged(nameof(ImageCleanupSettingsVm));
            }
        }
    }

    /// <summary>
    /// Base for the per-conversion editors; no copy of the settings is kept, so every property
    /// setter below changes BaseSettings immediately and then raises its own change notification.
    /// </summary>
    public class TypeSettingsViewModel : TreeViewItemViewModel
    {
        public TypeSettingsViewModel(TypeSettings settings, TreeViewItemViewModel parent) : base(parent, false) 
        {
            BaseSettings = settings;
        }

        public TypeSettings BaseSettings { get; set; }
 
        /// <summary>
        /// Bound under the name XmlUblToPdf but reads and writes the XmlUblToImage field of the
        /// settings.
        /// </summary>
        public bool XmlUblToPdf
        {
            get { return BaseSettings.XmlUblToImage; }
            set
            {
                BaseSettings.XmlUblToImage = value;
                OnPropertyChanged(nameof(XmlUblToPdf));
            }
        }

        public ScalingFormats ScalingFormat
        {
            get { return BaseSettings.ExcelScalingFormat; }
            set
            {
                BaseSettings.ExcelScalingFormat = value;
                OnPropertyChanged(nameof(ScalingFormat));
            }
        }

        public bool ExcelAutofitColumns
        {
            get { return BaseSettings.ExcelAutofitColumns; }
            set
            {
                BaseSettings.ExcelAutofitColumns = value;
                OnPropertyChanged(nameof(ExcelAutofitColumns));
            }
        }

        public bool ExcelDeleteBlankColumns
        {
            get { return BaseSettings.ExcelDeleteBlankColumns; }
            set
            {
                BaseSettings.ExcelDeleteBlankColumns = value;
                OnPropertyChanged(nameof(ExcelDeleteBlankColumns));
            }
        }

        public bool ExcelCreateSubDocuments
        {
            get { return BaseSettings.ExcelCreateSubDocuments; }
            set
            {
                BaseSettings.ExcelCreateSubDocuments = value;
                OnPropertyChanged(nameof(ExcelCreateSubDocuments));
            }
        }

        /// <summary>
        /// Stored as given; nothing here checks the range of this or the next integer.
        /// </summary>
        public int ExcelThrowErrorBelowA3Scale
        {
            get { return BaseSettings.ExcelThrowErrorBelowA3Scale; }
            set
            {
                BaseSettings.ExcelThrowErrorBelowA3Scale = value;
                OnPropertyChanged(nameof(ExcelThrowErrorBelowA3Scale));
            }
        }

        public int ExcelThrowErrorOnMaxPages
        {
            get { return BaseSettings.ExcelThrowErrorOnMaxPages; }
            set
            {
                BaseSettings.ExcelThrowErrorOnMaxPages = value;
                OnPropertyChanged(nameof(ExcelThrowErrorOnMaxPages));
            }
        }

        public bool ExcelMergeSheets
        {
            get { return BaseSettings.ExcelMergeSheets; }
            set
            {
                BaseSettings.ExcelMergeSheets = value;
                OnPropertyChanged(nameof(ExcelMergeSheets));
            }
        }

        /// <summary>
        /// Write-only: the text replaces the whole password list of the document family that the
        /// parent's selected source format belongs to. It requires Parent to be a
        /// ConvertSettingsViewModel with a selected format, and a non-null value because Split is
        /// called on it.
        /// </summary>
        public string Password
        {
            set
            {
                // Empty pieces are dropped, so "a;;;;b;;" yields just "a" and "b", and an empty
                // string clears the list.
                string[] passwords = value.Split(new[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);

                switch ((Parent as ConvertSettingsViewModel).SelectedFileFormatAdded.Format)
                {
                    case SupportedFileFormats.PDF:
                    case SupportedFileFormats.XPS:
                    case SupportedFileFormats.OXPS:
                    case SupportedFileFormats.ANY2PDF:
                        // Clearing before adding makes each assignment a replacement rather than
                        // an append.
                        BaseSettings.PdfPassWords.Clear();
                        foreach (var pw in passwords)
                        {
                            BaseSettings.PdfPassWords.Add(pw);
                        }
                        break;

                    case SupportedFileFormats.XLS:
                    case SupportedFileFormats.XLSX:
                    case SupportedFileFormats.XLSM:
                        BaseSettings.ExcelPassWords.Clear();
                        foreach (var pw in passwords)
                        {
                            BaseSettings.ExcelPassWords.Add(pw);
                        }
                        break;

                    case SupportedFileFormats.DOC:
                    case SupportedFileFormats.DOCM:
                    case SupportedFileFormats.DOCX:
                        BaseSettings.WordPassWords.Clear();
                        foreach (var pw in passwords)
                        {
                            BaseSettings.WordPassWords.Add(pw);
                        }
                        break;

                    case SupportedFileFormats.PPT:
                    case SupportedFileFormats.PPTX:
                    case SupportedFileFormats.PPS:
                    case SupportedFileFormats.PPSX:
                        BaseSettings.PptPassWords.Clear();
                        foreach (var pw in passwords)
                        {
                            BaseSettings.PptPassWords.Add(pw);
                        }
                        break;
                    // Formats not listed here, such as XML, keep no password; the split values are
                    // discarded.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Collapsed unless the selected source format is VSD, XLS or XLSX; XLSM is not in this
        /// list.
        /// </summary>
        public Visibility ScalingVisibility
        {
            get
            {
                var conversionSupportsScaling = new List<SupportedFileFormats>
                {
                    SupportedFileFormats.VSD,
                    SupportedFileFormats.XLS,
                    SupportedFileFormats.XLSX
                }.Contains((Parent as ConvertSettingsViewModel).SelectedFileFormatAdded.Format);

                if (conversionSupportsScaling)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility DecryptionVisibility
        {
            get
            {
                // These are the same formats whose passwords the Password setter stores, so the
                // decryption field only shows where input is kept.
                var conversionSupportsDecryption = new List<SupportedFileFormats>
                {
                    SupportedFileFormats.XLS,
                    SupportedFileFormats.XLSX,
                    SupportedFileFormats.XLSM,

                    SupportedFileFormats.DOC,
                    SupportedFileFormats.DOCX,
                    SupportedFileFormats.DOCM,

                    SupportedFileFormats.PDF,
                    SupportedFileFormats.XPS,
                    SupportedFileFormats.OXPS,
                    SupportedFileFormats.ANY2PDF,

                    SupportedFileFormats.PPT,
                    SupportedFileFormats.PPTX,
                    SupportedFileFormats.PPS,
                    SupportedFileFormats.PPSX
                }.Contains((Parent as ConvertSettingsViewModel).SelectedFileFormatAdded.Format);

                if (conversionSupportsDecryption)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility XmlVisibility
        {
            get
            {
                // Visible only for an XML source format.
                var conversionSupportsXml = (Parent as ConvertSettingsViewModel).SelectedFileFormatAdded.Format ==
                                            SupportedFileFormats.XML;

                if (conversionSupportsXml)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Pairs of enum value and description for ScalingFormats, used as a choice list.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ScalingFormatsList => EnumHelper.GetAllValuesAndDescriptions<ScalingFormats>();

    }

    /// <summary>
    /// Edits a ConvertSettings profile. The source-format lists are rebuilt from Settings on every
    /// read, so view state lives only in the two selection fields and the current child view model.
    /// </summary>
    public class ConvertSettingsViewModel : SettingsProfileViewModel
    {
        public ConvertSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
            base(selectedProfile, parent)
        {
            // Selects the alphabetically first chosen format; going through the property setter
            // makes RefreshSettings build the child view model. With no formats chosen, nothing is
            // selected and the child stays null.
            if (SelectedFileFormats != null && SelectedFileFormats.Count > 0)
            {
                SelectedFileFormatAdded = SelectedFileFormats[0];
            }
        }

        public new ConvertSettings Settings
        {
            get { return (ConvertSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                // An empty property name tells bindings that every property may have changed,
                // since a new profile affects all of them.
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Builds new wrapper objects on every read: the chosen formats are copied, sorted by name
        /// and each marked with whether it has specific settings. Two reads therefore never share
        /// instances.
        /// </summary>
        public List<SupportedFileFormatsExtViewModel> SelectedFileFormats
        {
            get
            {
                var selectedFormats = new List<SupportedFileFormatsExtViewModel>();

                var selectedSourceTypes = new List<SupportedFileFormats>();
                selectedSourceTypes.AddRange(Settings.SelectedFileFormats);

                // Sorting uses the enum name, so DOCX comes before PDF whatever their numeric
                // values are.
                foreach (var item in selectedSourceTypes.OrderBy(p => p.ToString()).ToList())
                {
                    selectedFormats.Add(new SupportedFileFormatsExtViewModel()
                    {
                        Format = item,
                        HasSpecificSettings = Settings.IsSpecificSettings(item)
                    });
                }

                return selectedFormats;
            }
        }

        private SupportedFileFormatsExtViewModel selectedFileFormatAdded;

        public SupportedFileFormatsExtViewModel SelectedFileFormatAdded
        {
            get => selectedFileFormatAdded;
            set
            {
                // This is reference inequality, since the wrapper class has no equality override;
                // a fresh wrapper for the same format still counts as a change and rebuilds the
                // settings.
                if (selectedFileFormatAdded != value)
                {
                    selectedFileFormatAdded = value;
                    // The child view model is rebuilt before the notifications, so bindings that
                    // react to them already see the editor for the new format.
                    RefreshSettings();
                    OnPropertyChanged(nameof(SelectedFileFormatAdded));
                    OnPropertyChanged(nameof(IsSpecificConversion));
                    OnPropertyChanged(nameof(IsGeneralConversion));
                    OnPropertyChanged(nameof(SelectedConversionFormat));
                    // Lets the remove button re-check whether it can run after the selection
                    // changes.
                    RemoveSupportedFileCommand.InvalidateCanExecute();
                }                
            }
        }

        private SupportedFileFormatsExtViewModel selectedFileFormatNotAdded;

        public SupportedFileFormatsExtViewModel SelectedFileFormatNotAdded
        {
            get => selectedFileFormatNotAdded;
            set
            {
                if (selectedFileFormatNotAdded != value)
                {
                    selectedFileFormatNotAdded = value;
                    OnPropertyChanged(nameof(SelectedFileFormatNotAdded));
                }
            }
        }

        public ConversionFormats SelectedConversionFormat
        {
            get
            {
                // With nothing selected this falls back to the general conversion format; the
                // setter has no such fallback and needs a selected format.
                if (SelectedFileFormatAdded != null)
                {
                    return Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ConversionFormat;
                }

                return Settings.GeneralSettings.ConversionFormat;
            }
            set
            {
                Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ConversionFormat = value;
                // A new conversion format needs a different editor type, so the child view model
                // is rebuilt.
                RefreshSettings();
                OnPropertyChanged(nameof(SelectedConversionFormat));
            }
        }

        /// <summary>
        /// Swaps ConvertTypeSettingsVm for an editor matching the selected format's conversion
        /// format, passing the active type settings cast to the expected class. A settings object
        /// of another class arrives as null.
        /// </summary>
        internal void RefreshSettings()
        {
            if (SelectedFileFormatAdded != null)
            {
                switch (SelectedConversionFormat)
                {
                    case ConversionFormats.PDF:
                        ConvertTypeSettingsVm = new PdfSettingsViewModel(Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ActiveTypeSettings as PdfSettings, this);
                        break;
                    case ConversionFormats.TIF:
                        ConvertTypeSettingsVm = new TiffSettingsViewModel(Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ActiveTypeSettings as TifSettings, this);
                        break;
                    case ConversionFormats.CSV:
                        ConvertTypeSettingsVm = new CsvSettingsViewModel(Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ActiveTypeSettings as CsvSettings, this);
                        break;
                    case ConversionFormats.JPG:
                        ConvertTypeSettingsVm = new JpegSettingsViewModel(Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ActiveTypeSettings as JpegSettings, this);
                        break;
                    // NONE has no options, so the editor is removed.
                    case ConversionFormats.NONE:
                        ConvertTypeSettingsVm = null;
                        break;
                    case ConversionFormats.SCRIPT:
                        ConvertTypeSettingsVm = new ConversionTypeScriptViewModel(Settings.GetConvertTypeSettings(SelectedFileFormatAdded.Format).ActiveTypeSettings as ScriptSettings, this);
                        break;
                    // Any other conversion format leaves the previous editor in place.
                    default:
                        break;
                }
            }
            // These notifications run even when nothing is selected, so the panel collapses and
            // the labels lose their format suffix.
            OnPropertyChanged(nameof(FormatSelectedVisibility));
            OnPropertyChanged(nameof(LblSpecificConversionSettings));
            OnPropertyChanged(nameof(LblGeneralConversionSettings));
        }

        private TypeSettingsViewModel convertTypeSettingsVm;

        public TypeSettingsViewModel ConvertTypeSettingsVm
        {
            get { return convertTypeSettingsVm; }
            set
            {
                // Only a different instance raises a notification; RefreshSettings always creates
                // a new one, except for NONE and the default case.
                if (convertTypeSettingsVm != value)
                {
                    convertTypeSettingsVm = value;
                    OnPropertyChanged(nameof(ConvertTypeSettingsVm));
                }                
            }
        }

        /// <summary>
        /// The setter adds or removes format-specific settings for the selected format, then
        /// rebuilds the editor. It requires a selected format.
        /// </summary>
        public bool IsSpecificConversion
        {
            get => SelectedFileFormatAdded != null && Settings.IsSpecificSettings(SelectedFileFormatAdded.Format);
            set
            {
                if (value)
                {
                    Settings.AddSpecificSettings(SelectedFileFormatAdded.Format);
                }
                else
                {
                    Settings.RemoveSpecificSettings(SelectedFileFormatAdded.Format);
                }

                // The format is saved because re-reading SelectedFileFormats yields new wrappers.
                // The old selection object cannot be found in that list, only its format.
                var tempFormat = SelectedFileFormatAdded.Format;
                RefreshSettings();
                OnPropertyChanged(nameof(IsSpecificConversion));
                OnPropertyChanged(nameof(IsGeneralConversion));
                OnPropertyChanged(nameof(SelectedFileFormats));
                // The re-read wrapper carries the updated star mark and is a new instance, so the
                // SelectedFileFormatAdded setter runs again and refreshes its dependents. First()
                // finds the format because toggling specific settings does not remove it from the
                // chosen list.
                SelectedFileFormatAdded = SelectedFileFormats.First(p => p.Format == tempFormat);
            }
        }

        public bool IsGeneralConversion => !IsSpecificConversion;

        /// <summary>
        /// True when XLS or XLSX is among the chosen formats; XLSM does not count.
        /// </summary>
        public bool IsExcelConversionValid => SelectedFileFormats.Any(p =>
            p.Format == SupportedFileFormats.XLS || p.Format == SupportedFileFormats.XLSX);

        private DelegateCommand addSupportedFileCommand;

        /// <summary>
        /// Created on first access and reused afterwards. It can run while at least one enum value
        /// is not yet chosen.
        /// </summary>
        public DelegateCommand AddSupportedFileCommand
        {
            get
            {
                if (addSupportedFileCommand == null)
                {
                    addSupportedFileCommand = new DelegateCommand(
                        p =>
                        {
                            AddSupportedFileFormat();
                        },
                        c =>
                        {
                            return SupportedFileFormatsList.Count > 0;
                        }
                        );
                }
                return addSupportedFileCommand;
            }
        }

        private DelegateCommand removeSupportedFileCommand;

        /// <summary>
        /// Created on first access. It can run while at least one format is chosen; the selection
        /// setter re-queries this.
        /// </summary>
        public DelegateCommand RemoveSupportedFileCommand
        {
            get
            {
                if (removeSupportedFileCommand == null)
                {
                    removeSupportedFileCommand = new DelegateCommand(
                        p =>
                        {
                            RemoveSupportedFileFormat();
                        },
                        c =>
                        {
                            return SelectedFileFormats.Count > 0;
                        }
                        );
                }
                return removeSupportedFileCommand;
            }
        }

        /// <summary>
        /// Adds the format picked in the "not added" list or, with no pick, the alphabetically
        /// first available one. The selected added format is left unchanged.
        /// </summary>
        private void AddSupportedFileFormat()
        {
            if (selectedFileFormatNotAdded!=null)
            {
                Settings.SelectedFileFormats.Add(selectedFileFormatNotAdded.Format);
            }
            else if (SupportedFileFormatsList.Count > 0)
            {                
                Settings.SelectedFileFormats.Add(SupportedFileFormatsList[0].Format);
            }

            // Both lists are computed on read, so raising notifications is enough for bindings to
            // pick up the move.
            OnPropertyChanged(nameof(SupportedFileFormatsList));
            OnPropertyChanged(nameof(SelectedFileFormats));
        }

        private void RemoveSupportedFileFormat()
        {
            // Without a selection nothing is removed, but the lists are still re-announced and the
            // selection is reset below.
            if (selectedFileFormatAdded != null)
            {
                Settings.SelectedFileFormats.Remove(SelectedFileFormatAdded.Format);
            }

            OnPropertyChanged(nameof(SelectedFileFormats));
            OnPropertyChanged(nameof(SupportedFileFormatsList));
            // After removal the selection moves to the first remaining format. If none remain, the
            // selection is cleared.
            if (SelectedFileFormats.Count > 0)
            {
                SelectedFileFormatAdded = SelectedFileFormats[0];
            }
            else
            {
                SelectedFileFormatAdded = null;
            }
        }

        public Visibility FormatSelectedVisibility
        {
            get
            {
                // The settings panel is hidden until an added format is selected.
                if (SelectedFileFormatAdded == null)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Appends the selected format in parentheses, for example the title followed by " (PDF)";
        /// with no selection only the title is shown.
        /// </summary>
        public string LblGeneralConversionSettings =>
            Resources.ConversionSettingsView_GeneralConversionSettings_Title + (SelectedFileFormatAdded != null ? $" ({selectedFileFormatAdded.Format.ToString()})" : "");

        public string LblSpecificConversionSettings =>
            Resources.ConversionSettingsView_SpecificConversionSettings_Title + (SelectedFileFormatAdded != null ? $" ({selectedFileFormatAdded.Format.ToString()})" : "");

        /// <summary>
        /// Every enum value not yet chosen, sorted by name and wrapped anew on each read; Except
        /// also drops repeated values.
        /// </summary>
        public List<SupportedFileFormatsExtViewModel> SupportedFileFormatsList
        {
            get
            {
                var availableFormats = new List<SupportedFileFormats>();

                var differenceSourceTypes = Enum.GetValues(typeof(SupportedFileFormats)).Cast<SupportedFileFormats>()
                    .Except(Settings.SelectedFileFormats);

                availableFormats.AddRange(differenceSourceTypes.OrderBy(p => p.ToString()));

                var resultList = new List<SupportedFileFormatsExtViewModel>();
                foreach (var item in availableFormats)
                {
                    resultList.Add(new SupportedFileFormatsExtViewModel()
                    {
                        Format = item,
                        HasSpecificSettings = Settings.IsSpecificSettings(item)
                    });
                }

                return resultList;
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ConversionFormatsList => EnumHelper.GetAllValuesAndDescriptions<ConversionFormats>();

        public IEnumerable<KeyValuePair<string, string>> UnsupportedContentLogicList => EnumHelper.GetAllValuesAndDescriptions<UnsupportedContentLogics>();

        /// <summary>
        /// Converts TestFileName with the current settings on a worker task, then opens the first
        /// output path through the shell. Because the method is async void, every failure is caught
        /// here and shown as a message or popup rather than returned.
        /// </summary>
        protected override async void ProcessTestFile()
        {
            try
            {
                // A fresh token source for each run; it is disposed in the finally block. Passing
                // its token to Task.Run only stops a task that has not started yet.
                cts = new CancellationTokenSource();

                // Create callback
                IProgress<ProgressMessage> progress = new Progress<ProgressMessage>((data) => SendMessage(data));

                // Only the non-progress-window path reports the elapsed time.
                DateTime startTime = DateTime.Now;
                var fileName = TestFileName;
                var wDoc = new WorkflowDocument(fileName, new Medium(fileName));
                var fileConverter = new FileConverter(progress);

                if (fileConverter.IsAbbyyConversion(Settings, fileName))
                {
                    // The window is created on its own STA thread, as WPF windows require. WaitOne
                    // blocks until the event is set, so progWindow is usable on the next call; the
                    // using block disposes the handle afterwards.
                    using (_progressWindowWaitHandle = new System.Threading.AutoResetEvent(false))
                    {
                        System.Threading.Thread t1 = new System.Threading.Thread(ShowProgWindow);
                        t1.SetApartmentState(System.Threading.ApartmentState.STA);
                        // A background thread does not keep the process alive if the application
                        // exits.
                        t1.IsBackground = true;
                        t1.Start();
                        _progressWindowWaitHandle.WaitOne();
                    }
                    progWindow.UpdateProgress("Performing conversion ...", 0, MaxProgressUpdates);

                    // The await resumes on the captured context; the second item of the result is
                    // discarded, and the first item must hold at least one path or ls[0] throws
                    // into the general catch.
                    var task = Task.Run(() =>
                        fileConverter.ConvertFile(fileName, Settings, wDoc), cts.Token);

                    (List<string> ls, _) = await task;
                    // The window belongs to the other thread, so it has to be closed through its
                    // own dispatcher.
                    progWindow.Dispatcher.Invoke(progWindow.Close);
                    var psi = new ProcessStartInfo
                    {
                        FileName = ls[0],
                        UseShellExecute = true
                    };
                    // UseShellExecute opens the output with whatever application is associated
                    // with its file type.
                    Process.Start(psi);
                }
                else
                {
                    // This path shows the busy state instead of a progress window.
                    IsBusy = true;
                    var task = Task.Run(() =>
                        fileConverter.ConvertFile(fileName, Settings, wDoc), cts.Token);

                    (List<string> ls, _) = await task;

                    DateTime endTime = DateTime.Now;

                    // The elapsed time is truncated to whole seconds, so 12.9 seconds is reported
                    // as 12.
                    MessageHandler.SendMessage(
                        $"Processing file completed. Process time: {((int)(endTime - startTime).TotalSeconds)} seconds");

                    IsBusy = false;
                    var psi = new ProcessStartInfo
                    {
                        FileName = ls[0],
                        UseShellExecute = true
                    };
                    Process.Start(psi);
                }
            }
            catch (OperationCanceledException)
            {
                // The null-conditional call covers the path that never creates a progress window.
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (AggregateException aggEx)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                // A cancellation wrapped in the aggregate is reported like a direct cancellation;
                // anything else is shown as a popup with the aggregate's message.
                if (aggEx.InnerException is OperationCanceledException)
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, aggEx.Message);
                }
            }
            catch (Exception e)
            {
                // Closing the window has its own try block so that a failure while closing cannot
                // stop the error popup.
                try
                {
                    progWindow?.Dispatcher.Invoke(progWindow.Close);
                }
                catch (Exception ){}
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, e.Message);
            }
            finally
            {
                // Runs on every path: the token source is released and the busy state cleared,
                // even after the Abbyy branch, which never set it.
                cts.Dispose();
                IsBusy = false;
            }
        }

        protected override void UpdateSubElements()
        {
            // Rebuilds the editor and label notifications for the current selection.
            RefreshSettings();
        }
    }

    /// <summary>
    /// One entry in the source-format lists. It has no equality override, so instances are compared
    /// by reference.
    /// </summary>
    public class SupportedFileFormatsExtViewModel
    {
        public SupportedFileFormats Format { get; set; }
        public bool HasSpecificSettings { get; set; }
        /// <summary>
        /// Returns "*" for formats that have specific settings and "" otherwise; the setter
        /// discards any value.
        /// </summary>
        public string Mark
        {
            get
            {
                if (HasSpecificSettings)
                {
                    return "*";
                }

                return "";
            }
            set
            {               
            }
        }
    }
}
