/*
 * Edits one barcode profile: its engine, processor count and the barcode types to read, plus the
 * linked image cleanup and OCR profiles that RefreshEngine rebuilds. The type list comes from the
 * ZXing BarcodeFormat names and is shared with the zone editor through BarcodeTypesOf. A test
 * reads the barcodes of TestFileName on a worker task that can be cancelled, and sends the text
 * found, page by page, to the test results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CEActRecognition;
using CEActRecognition.Settings;
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Helper_Classes;

namespace SolveRia
{
    /// <summary>
    /// View model for one barcode settings profile: engine, barcode types and linked profiles;
    /// it can read the barcodes of a sample file.
    /// </summary>
    public class BarcodeSettingsViewModel : RecognitionSettingsViewModel
    {
        /// <summary>
        /// Replaced as a whole by RefreshEngine; the setter raises the change so the bound selector
        /// shows the new instance.
        /// </summary>
        private ProfileStringSelectViewModel includedOcrSettingsVm;

        public BarcodeSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        /// <summary>
        /// The base profile cast to BarcodeSettings; the cast throws if the profile is of another
        /// type.
        /// </summary>
        public BarcodeSettings Settings => (BarcodeSettings)SelectedProfile;

        public IEnumerable<KeyValuePair<string, string>> EngineTypesList => EnumHelper.GetAllValuesAndDescriptions<BarcodeEngineTypes>();

        public BarcodeEngineTypes SelectedEngineType
        {
            get { return Settings.EngineType; }
            set { Settings.EngineType = value; OnPropertyChanged("SelectedEngineType"); }
        }

        public int MaxProcessors
        {
            get { return Settings.BarcodeEngineSettings.MaxProcessors; }
            set { Settings.BarcodeEngineSettings.MaxProcessors = value; OnPropertyChanged("MaxProcessors"); }
        }

        /// <summary>
        /// Every barcode type, checked when the profile looks for it (none checked looks for all).
        /// </summary>
        public List<CheckedListItem<string>> BarcodeTypes => BarcodeTypesOf(Settings.BarcodeEngineSettings);

        public ProfileStringSelectViewModel IncludedOcrSettingsVm
        {
            get { return includedOcrSettingsVm; }
            set { includedOcrSettingsVm = value; OnPropertyChanged("IncludedOcrSettingsVm"); }
        }

        internal static List<CheckedListItem<string>> BarcodeTypesOf(BarcodeEngineSettings settings)
        {
            // Names starting with All are left out, so only single formats are listed; each item
            // is built over settings.Types with the format name as both value and text.
            return Enum.GetNames<ZXing.BarcodeFormat>().Where(p => !p.StartsWith("All")).Select(p => new CheckedListItem<string>(settings.Types, p, p)).ToList();
        }

        public override void RefreshEngine()
        {
            // Both selectors are created anew, each given its profile list, the setting it edits
            // and the view model type used to edit a selected profile.
            ImageCleanupSettingsVm = new ProfileStringSelectViewModel(Properties.Resources.ImageCleanUpView_Title, ProfilesCollection.ImageCleanupAdvancedSettingsProfiles,
                                                                      Settings.ImageCleanupAdvancedSettings, typeof(ImageCleanupAdvancedSettingsViewModel), SelectedProfile, this);
            IncludedOcrSettingsVm = new ProfileStringSelectViewModel("Included Ocr Settings", ProfilesCollection.OcrSettingsProfiles,
                                                                     Settings.IncludedOcrSettings, typeof(OcrSettingsViewModel), SelectedProfile, this);
        }

        /// <summary>
        /// Reads the barcodes of the test file and shows them page by page.
        /// </summary>
        protected override async void ProcessTestFile()
        {
            try
            {
                // A new token source for each run, disposed in finally, so no test shares a token
                // with an earlier one.
                cts = new CancellationTokenSource();
                IsBusy = true;
                IProgress<ProgressMessage> progress = new Progress<ProgressMessage>(SendMessage);
                // Copied to a local so the worker task uses the name as it was when the test
                // started.
                string fileName = TestFileName;
                // The token is passed both to the recognizer and to Task.Run, so a cancel before
                // the task starts also ends it; the file is wrapped as a WorkflowDocument named
                // after the file.
                List<OcrResult> results = await Task.Run(() => new Recognizer(progress, 0, cts.Token).PerformBarcode(fileName, Settings, null, null,
                    new WorkflowDocument(Path.GetFileName(fileName), new Medium(fileName))), cts.Token);
                // Each page's text is headed by its 1-based number, for example PageIndex 0 gives
                // "=========== Page 1 ===========".
                MessageHandler.SendTestResults(string.Join(Environment.NewLine, results.SelectMany(p => p.Pages)
                    .Select(p => "=========== Page " + (p.PageIndex + 1) + " ===========" + Environment.NewLine + p.Ocr)));
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported as a plain message, not as an error popup.
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_RecognizingFile_Title, ex.Message);
            }
            finally
            {
                // IsBusy is cleared on every outcome, so the editor is usable again after an error
                // or a cancel.
                cts.Dispose();
                IsBusy = false;
            }
        }
    }
}
