/*
 * Tests a classification locator on OCR'd documents and checks its output against a
 * semicolon-separated CSV of expected types. Most settings properties pass straight through to the
 * ClassLocator held by the base class and raise change notifications only when a value actually
 * changes. Both test paths follow the same steps: load OCR results, wrap them in a
 * WorkflowDocument, execute the locator, store the OCR results, then rebuild Results from the
 * locator's output. ProcessResultsFile fills each result's MatchList from the CSV and reports
 * counts, while UpdateResultsFile writes the current types back into that CSV.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using CEImport.Settings;
using CEStructures;
using Microsoft.Win32;
using SolveRia.Properties;

using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;



namespace SolveRia
{
    /// <summary>
    /// Locator view model whose Results collection holds one LocatorClassResultViewModel per
    /// classified document.
    /// </summary>
    public class ClassLocatorViewModel : BaseFormatLocatorViewModel
    {
        /// <summary>
        /// Created on first read of Results, so it is never null for callers.
        /// </summary>
        private RadObservableCollection<LocatorClassResultViewModel> results;
        private ProfileStringSelectViewModel recognitionSettingsVm;
        private DelegateCommand browserFolderCommand;
        private DelegateCommand loadModelCommand;
        private DelegateCommand createModelCommand;

        /// <summary>
        /// The locator is expected to be a ClassLocator; with another type the as-cast yields null
        /// and reading OcrSettings throws.
        /// </summary>
        public ClassLocatorViewModel(BaseLocator locator) : base(locator)
        {
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", ProfilesCollection.OcrSettingsProfiles,
                 (Locator as ClassLocator).OcrSettings, typeof(OcrSettingsViewModel), Locator, this);
        }

        /// <summary>
        /// Yields null when the base locator is not a ClassLocator, and every property below reads
        /// through it.
        /// </summary>
        public ClassLocator Settings => Locator as ClassLocator;
        public CECommon.Interfaces.LocatorOcrTypes LocatorOcrType
        {
            get => (Settings).LocatorOcrType;
            // ShowRecogSettings is derived from this value, so its change is raised here as well.
            set
            {
                if ((Settings).LocatorOcrType != value)
                {
                    (Settings).LocatorOcrType = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ShowRecogSettings));
                }
            }
        }

        public RadObservableCollection<LocatorClassResultViewModel> Results => results ?? (results = new RadObservableCollection<LocatorClassResultViewModel>());
        /// <summary>
        /// Recognition settings are hidden only when the locator works on provided text, because
        /// then no OCR runs.
        /// </summary>
        public override bool ShowRecogSettings => LocatorOcrType != CECommon.Interfaces.LocatorOcrTypes.OnProvidedText;
        public Visibility PerformOcrVisibility => Visibility.Visible;
        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get => recognitionSettingsVm;
            set
            {
                if (recognitionSettingsVm != value)
                {
                    recognitionSettingsVm = value;
                    OnPropertyChanged(nameof(RecognitionSettingsVm));
                }
            }
        }

        public string ModelFileName
        {
            get => Settings.ModelFileName;
            set
            {
                if (Settings.ModelFileName != value)
                {
                    Settings.ModelFileName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ModelTrainingFolder
        {
            get => Settings.ModelTrainingFolder;
            set
            {
                if (Settings.ModelTrainingFolder != value)
                {
                    Settings.ModelTrainingFolder = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Each command is built once on first access, and its can-execute check always returns
        /// true.
        /// </summary>
        public DelegateCommand BrowseFolderCommand
        {
            get => browserFolderCommand ?? (browserFolderCommand = new DelegateCommand(p => { BrowseFolder(); }, p => { return true; }));
        }
        public DelegateCommand LoadModelCommand
        {
            get => loadModelCommand ?? (loadModelCommand = new DelegateCommand(p => { LoadModel(); }, p => { return true; }));
        }
        public DelegateCommand CreateModelCommand
        {
            get => createModelCommand ?? (createModelCommand = new DelegateCommand(p => { CreateModel(); }, p => { return true; }));
        }

        /// <summary>
        /// Opens the CSV picker in the folder of the current results file, but only when that
        /// folder still exists.
        /// </summary>
        private void BrowseResultsFile()
        {
            var bh = new BrowseHandler();
            bh.DefaultExtension = ".csv";
            bh.DefaultFilter = "Csv Files (.csv)|*.csv";

            if (!string.IsNullOrWhiteSpace(ResultsFileName) && Directory.Exists(Path.GetDirectoryName(ResultsFileName)))
            {
                bh.InitialDirectory = Path.GetDirectoryName(ResultsFileName);
            }

            if (bh.OpenFileDialog())
                ResultsFileName = bh.SelectedLocation;
        }

        private void LoadModel()
        {
            return;
        }

        private void CreateModel()
        {
            return;
        }

        /// <summary>
        /// Starts the folder dialog at the current training folder if it exists, and keeps the old
        /// value when the dialog is cancelled.
        /// </summary>
        private void BrowseFolder()
        {
            var bh = new BrowseHandler();

            if (!string.IsNullOrWhiteSpace(ModelTrainingFolder) && Directory.Exists(ModelTrainingFolder))
            {
                bh.InitialDirectory = ModelTrainingFolder;
            }

            if (bh.FolderBrowserDialog())
                ModelTrainingFolder = bh.SelectedLocation;
        }

        /// <summary>
        /// The base class and the OCR settings selector are disposed only on the explicit disposing
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);

                if (RecognitionSettingsVm != null)
                    RecognitionSettingsVm.Dispose();
            }
        }

        protected override void ProcessTestFile()
        {
            // A fresh token source is made for each run and is disposed in finally.
            cts = new CancellationTokenSource();
            try
            {
                // Progress reports from the locator are forwarded to SendMessage.
                var progress = new CECommon.Structures.ConsoleProgress<CECommon.Structures.ProgressMessage>(data =>
                {
                    SendMessage(data);
                });

                // UseExistingRecogFiles is passed through, so loading can reuse stored recognition
                // output.
                var ocrResults = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);

                var stopwatch = new Stopwatch();

                //Create Document and assign Ocr Results
                WorkflowDocument wfd = new WorkflowDocument(Path.GetFileName(TestFileName), TestFileName);
                // OCR results are attached to the first medium of the new document.
                wfd.Media[0].OcrResults = ocrResults;

                stopwatch.Start();
                // The progress window opens only after the OCR results have loaded, so an earlier
                // failure leaves progWindow unset.
                InitializeProgressWindow(true, "Executing locator ...");

                // Validation errors are joined into one exception message, which the general catch
                // below shows as a popup.
                var errors = Locator.Validate();
                if (errors.Any())
                {
                    throw new Exception(string.Join(Environment.NewLine, errors.Select(p => p.ErrString)));
                }

                // The locator runs on a one-document list starting at index 0 and honours the
                // run's cancellation token.
                Locator.Execute(null, new List<WorkflowDocument>() { wfd }, 0, progress, cts.Token);

                //Close progress bar
                progWindow.Dispatcher.Invoke(progWindow.Close);

                stopwatch.Stop();

                // OCR results are stored after execution, when the locator has finished with the
                // document.
                OcrResultHandler.StoreOcrResults(wfd);

                // Every locator result is stamped with the test file path and its document before
                // being wrapped for display.
                Results.Clear();
                (Locator as ClassLocator).Results.ForEach(p => p.FileNameFull = TestFileName);
                (Locator as ClassLocator).Results.ForEach(p => p.Document = wfd);
                (Locator as ClassLocator).Results.ForEach(p => Results.Add(new LocatorClassResultViewModel(p, this)));

                // Elapsed milliseconds are shown in seconds, for example 2500 ms becomes 2.5.
                MessageHandler.SendPopupMessage(Resources.Message_TestCompleted_Title, string.Format(Resources.Message_TestCompleted, stopwatch.ElapsedMilliseconds / 1000f));
            }
            catch (AggregateException ae)
            {
                // progWindow may be null if the failure happened before the window opened, hence
                // the null-conditional.
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                // A cancellation wrapped in an AggregateException is reported as a plain message
                // rather than an error popup.
                if (ae.InnerExceptions.Any(p => p is OperationCanceledException))
                    MessageHandler.SendMessage("Task cancelled");
                else
                    MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ae.InnerException.Message);
            }
            catch (OperationCanceledException)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
                // IsBusy is cleared on every outcome, whether the run succeeded, failed or was
                // cancelled.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the locator on each selected document in turn and returns null. It reads cts and
        /// progWindow without creating them, so both must already exist.
        /// </summary>
        protected override string ProcessLocatorMulti(IProgress<ProgressMessage> progress)
        {
            Results.Clear();

            // The query is lazy: Count enumerates it once and the foreach enumerates it again.
            var docs = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected);
            var c = 0;
            var l = docs.Count();
            foreach (var doc in docs)
            {
                c++;
                // Progress shows the position among the selected documents, for example c=3, l=10
                // means the third of ten.
                progWindow.UpdateProgress(string.Format(Resources.LocatorView_ProcessingDocument, c, l, doc.Name), c, l);

                var ocrResults = OcrResultHandler.LoadOcrResults(doc.FullName, UseExistingRecogFiles);
                WorkflowDocument wfd = new WorkflowDocument(Path.GetFileName(doc.FullName), doc.FullName);
                wfd.Media[0].OcrResults = ocrResults;

                Locator.Execute(null, new List<WorkflowDocument>() { wfd }, 0, progress, cts.Token);

                OcrResultHandler.StoreOcrResults(wfd);

                // Only the first locator result per document is shown.
                var res = (Locator as ClassLocator).Results?.FirstOrDefault();
                if (res != null)
                {
                    res.FileNameFull = doc.FullName;
                    res.Document = wfd;

                    Results.Add(new LocatorClassResultViewModel(res, this));
                }
                else
                {
                    // A document without a result still gets a row, with an empty result, so each
                    // selected document appears once.
                    Results.Add(new LocatorClassResultViewModel(new ClassLocatorResult()
                    { FileNameFull = doc.FullName, Document = wfd }, this));
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the results CSV: the first line holds the headers, column 0 of each row is a file
        /// name and column 1 is the expected type.
        /// </summary>
        protected override void ProcessResultsFile()
        {
            try
            {
                // MatchLists are cleared first, so repeated checks don't pile up entries.
                Results.ToList().ForEach(p => p.MatchList.Clear());

                var content = File.ReadAllLines(ResultsFileName);
                var headers = content[0].Split(';');
                var correct_count = 0;
                var faulty_count = 0;
                // Starts at 1 to skip the header line.
                for (int i = 1; i < content.Count(); i++)
                {
                    var data = content[i].Split(';');

                    // Rows are matched to results by file name, ignoring case.
                    var cur_res = Results.FirstOrDefault(p => p.Result.FileName.Equals(data[0], StringComparison.InvariantCultureIgnoreCase));
                    if (cur_res != null)
                    {
                        var correct = true;
                        for (int j = 1; j < data.Length; j++)
                        {
                            // Only column 1 decides correctness, and a null result Type counts as
                            // wrong.
                            if (j == 1 && !(cur_res.Result.Type?.Equals(data[1].Trim(), StringComparison.InvariantCultureIgnoreCase) ?? false))
                                correct = false;

                            // Every column after the file name is added to MatchList, keyed by its
                            // header.
                            cur_res.MatchList.Add(headers[j], data[j].Trim());
                        }

                        if (correct)
                            correct_count++;
                    }
                    else
                    {
                        // Counts rows whose file name matches no result.
                        faulty_count++;
                    }
                }

                // The collection is cleared and refilled with the same items, so the view redraws
                // the updated MatchLists.
                var lst = Results.ToList();
                Results.Clear();
                Results.AddRange(lst);

                // Wrong count is derived as Results - correct - faulty, for example 10 results, 6
                // correct and 2 unmatched rows give 2 wrong.
                MessageHandler.SendPopupMessage(Resources.Message_LocatorResults_Title, content == null ? null : string.Format(Resources.Message_LocatorResults, Results.Count, correct_count, Results.Count - correct_count - faulty_count, faulty_count));

            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }

        /// <summary>
        /// Writes current results into the CSV, first creating a file with a FileName;Type header
        /// if none exists.
        /// </summary>
        protected override void UpdateResultsFile()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(ResultsFileName) || !File.Exists(ResultsFileName))
                {
                    //open dialog, let user select filename
                    var fn = new SaveFileDialog();
                    fn.DefaultExt = ".csv";
                    fn.Filter = "Csv Files (.csv)|*.csv";
                    fn.FileName = "Results.csv";

                    // Cancelling the save dialog leaves the method with no file written.
                    if (fn.ShowDialog() == true)
                        ResultsFileName = fn.FileName;
                    else
                        return;

                    //create empty csv
                    File.WriteAllText(ResultsFileName, "FileName;Type");
                }

                var content = File.ReadAllLines(ResultsFileName).ToList();


                foreach (var res in Results)
                {
                    // A row is found by a case-insensitive prefix match of its text against the
                    // result's file name.
                    var line = content.FirstOrDefault(p => p.ToLower().StartsWith(res.Result.FileName.ToLower()));
                    if (line == null)
                    {
                        // A result with no row gets a new FileName;Type row appended.
                        content.Add(res.Result.FileName + ";" + res.Result.Type);
                    }
                    else
                    {
                        // An existing row is overwritten only when its type column is blank, so
                        // expected types already entered are kept.
                        if (string.IsNullOrWhiteSpace(line.Split(';')[1]))
                            content[content.IndexOf(line)] = res.Result.FileName + ";" + res.Result.Type;
                    }
                }

                File.WriteAllLines(ResultsFileName, content);
                // The results check command re-evaluates whether it can run now that the file
                // exists.
                ProcessResultsFileCommand.InvalidateCanExecute();

            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }
    }
}
