/*
 * Provides the view model for configuring and testing a function-file locator, which is a locator
 * that assigns each document a Type and optional SubType. Most properties write straight through
 * to the wrapped FunctionFileLocator settings and raise change notifications only when the value
 * differs. Testing runs the locator on one test file or on every selected test document, and each
 * locator result is wrapped into the shared Results collection. A semicolon-separated results file
 * is then used to compare those results with expected values, or is extended with the current
 * results. The cancellation source `cts`, the progress window and IsBusy come from the base class
 * and are shared across these steps.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

using Microsoft.Win32;
using Telerik.Windows.Data;

using CECommon;
using CECommon.Structures;
using CECommon.Interfaces;
using CEImport.Settings;

using CECommonUI;


using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

using System.Threading;
using SolveRia.Properties;
using System.IO;
using System.Diagnostics;
using Telerik.Windows.Diagrams.Core;

namespace SolveRia
{
    public class FunctionFileLocatorViewModel : BaseFormatLocatorViewModel
    {
        private RadObservableCollection<LocatorFunctionFileResultViewModel> results;
        private ProfileStringSelectViewModel recognitionSettingsVm;

        /// <summary>
        /// The locator passed in must be a FunctionFileLocator, because its OcrSettings are read
        /// here to seed the OCR profile selector and every settings wrapper below casts to that
        /// type.
        /// </summary>
        public FunctionFileLocatorViewModel(BaseLocator locator) : base(locator)
        {
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrSettingsProfiles,
                (Locator as FunctionFileLocator).OcrSettings, typeof(OcrSettingsViewModel), Locator, this);
        }

        /// <summary>
        /// Yields null when the locator is some other type, so every wrapper property would then
        /// throw on access.
        /// </summary>
        public FunctionFileLocator Settings => Locator as FunctionFileLocator;

        public LocatorOcrTypes LocatorOcrType
        {
            get => Settings.LocatorOcrType;
            // ShowRecogSettings is derived from this value, so it is notified alongside it;
            // otherwise bound views would keep showing or hiding the recognition settings out of
            // step.
            set
            {
                if (Settings.LocatorOcrType != value)
                {
                    Settings.LocatorOcrType = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ShowRecogSettings));
                }
            }
        }

        public RadObservableCollection<LocatorFunctionFileResultViewModel> Results
        {
            // Created lazily on first access, so callers can Clear or Add without a null check.
            get
            {
                if (results == null)
                {
                    results = new RadObservableCollection<LocatorFunctionFileResultViewModel>();
                }

                return results;
            }
        }

        /// <summary>
        /// Recognition settings are shown for every OCR mode except DoNotPerform.
        /// </summary>
        public override bool ShowRecogSettings => LocatorOcrType != LocatorOcrTypes.DoNotPerform;

        public Visibility PerformOcrVisibility => Visibility.Visible;

        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get => recognitionSettingsVm;
            set { if (recognitionSettingsVm != value) { recognitionSettingsVm = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// Like the other wrappers, this stores the value in the locator settings and notifies only
        /// on a real change. ProcessResultsFile also reads this flag to decide whether the third
        /// CSV column is compared as a SubType.
        /// </summary>
        public bool ContainsSubType
        {
            get => Settings.ContainsSubType;
            set { if (Settings.ContainsSubType != value) { Settings.ContainsSubType = value; OnPropertyChanged(); } }
        }

        public bool ContainsActionSet
        {
            get => Settings.ContainsActionSet;
            set { if (Settings.ContainsActionSet != value) { Settings.ContainsActionSet = value; OnPropertyChanged(); } }
        }

        public bool IsIgnoreSpaces
        {
            get => Settings.IsIgnoreSpaces;
            set { if (Settings.IsIgnoreSpaces != value) { Settings.IsIgnoreSpaces = value; OnPropertyChanged(); } }
        }

        public bool IsCharSubstitution
        {
            get => Settings.IsCharSubstitution;
            set { if (Settings.IsCharSubstitution != value) { Settings.IsCharSubstitution = value; OnPropertyChanged(); } }
        }

        public bool IsExtractLocations
        {
            get => Settings.IsExtractLocations;
            set { if (Settings.IsExtractLocations != value) { Settings.IsExtractLocations = value; OnPropertyChanged(); } }
        }

        public bool IsAllowMultipleMatches
        {
            get => Settings.IsAllowMultipleMatches;
            set { if (Settings.IsAllowMultipleMatches != value) { Settings.IsAllowMultipleMatches = value; OnPropertyChanged(); } }
        }

        public string IgnoreChars
        {
            get => Settings.IgnoreChars;
            set { if (Settings.IgnoreChars != value) { Settings.IgnoreChars = value; OnPropertyChanged(); } }
        }

        public string RootFolder
        {
            get => Settings.RootFolder;
            set { if (Settings.RootFolder != value) { Settings.RootFolder = value; OnPropertyChanged(); } }
        }

        private Telerik.Windows.Controls.DelegateCommand browserFolderCommand = null;
        public Telerik.Windows.Controls.DelegateCommand BrowseFolderCommand
        {
            // Built once on first access; its can-execute delegate always returns true, so the
            // command is never disabled.
            get
            {
                if (browserFolderCommand == null)
                {
                    browserFolderCommand = new Telerik.Windows.Controls.DelegateCommand(
                        delegate (object p)
                        {
                            BrowseFolder();
                            return;
                        }, delegate (object p)
                        {
                            return (true);
                        });
                }

                return (browserFolderCommand);
            }
        }

        private void BrowseResultsFile()
        {
            var sh = new BrowseHandler();
            sh.DefaultExtension = ".csv";
            sh.DefaultFilter = "Csv Files (.csv)|*.csv";

            // The dialog starts in the current results file's folder only when that folder still
            // exists; otherwise the dialog picks its own start location.
            if (!string.IsNullOrWhiteSpace(ResultsFileName) && System.IO.Directory.Exists(Path.GetDirectoryName(ResultsFileName)))
            {
                sh.InitialDirectory = Path.GetDirectoryName(ResultsFileName);
            }

            if (sh.OpenFileDialog())
            {
                ResultsFileName = sh.SelectedLocation;
            }
        }

        private void BrowseFolder()
        {
            var sh = new BrowseHandler();

            // The folder picker is seeded with RootFolder only when that folder exists. RootFolder
            // is replaced only when the dialog is confirmed.
            if (!string.IsNullOrWhiteSpace(RootFolder) && System.IO.Directory.Exists(RootFolder))
            {
                sh.InitialDirectory = RootFolder;
            }

            if (sh.FolderBrowserDialog())
            {
                RootFolder = sh.SelectedLocation;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing is released when called from a finalizer. The base is disposed first, and
            // then the owned recognition settings view model.
            if (disposing)
            {
                base.Dispose(true);

                RecognitionSettingsVm?.Dispose();
            }
        }

        protected override void ProcessTestFile()
        {
            // A new source is created for each run and disposed in the finally block, so a cancel
            // only affects the run in progress.
            cts = new CancellationTokenSource();

            try
            {
                var fileProgress = new ConsoleProgress<ProgressMessage>(delegate (ProgressMessage data) { SendMessage(data); });
                var wfd = TestHelper.OpenTestDocument(TestFileName);

                Stopwatch sw = new Stopwatch();

                sw.Start();

                InitializeProgressWindow(true, SolveRia.Properties.Resources.Progress_ExecutingLocator);
                // All validation errors are joined into one exception, one per line. The general
                // catch below shows it as a popup before Execute is ever reached.
                var validateResults = Locator.Validate();
                if (validateResults.Any())
                {
                    throw new Exception(string.Join(Environment.NewLine, validateResults.Select(p => p.ErrString)));
                }

                Locator.Execute(null, new List<WorkflowDocument> { wfd }, 0, fileProgress, cts.Token);
                // The progress window is closed on its own dispatcher because this method may run
                // on a worker thread.
                progWindow.Dispatcher.Invoke(progWindow.Close);

                sw.Stop();

                // Recognition output is stored once execution finishes, so later runs can reuse it
                // through LoadOcrResults.
                OcrResultHandler.StoreOcrResults(wfd);

                // Every locator result is stamped with the test file path and document before
                // being wrapped, so Results holds only this file's matches.
                Results.Clear();

                (Locator as FunctionFileLocator).Results.ForEach(p => p.FileNameFull = TestFileName);
                (Locator as FunctionFileLocator).Results.ForEach(p => p.Document = wfd);
                (Locator as FunctionFileLocator).Results.ForEach(p => Results.Add(new LocatorFunctionFileResultViewModel(p, this)));

                // The elapsed time is shown in seconds as a float, so for example 2500 ms is shown
                // as 2.5.
                MessageHandler.SendPopupMessage(Resources.Message_TestCompleted_Title, string.Format(Resources.Message_TestCompleted, sw.ElapsedMilliseconds / 1000f));
            }
            catch (AggregateException ex)
            {
                progWindow?.Dispatcher?.Invoke(progWindow.Close);

                // A cancellation wrapped inside an AggregateException is reported the same way as
                // a direct cancellation. Any other failure shows the message of the first inner
                // exception.
                if (ex.InnerExceptions.Any(p => p is OperationCanceledException))
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.InnerException.Message);
                }
            }
            catch (OperationCanceledException)
            {
                progWindow?.Dispatcher?.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                progWindow?.Dispatcher?.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
                // Always reset, so the view becomes usable again after success, cancellation or
                // error.
                IsBusy = false;
            }
        }

        protected override string ProcessLocatorMulti(IProgress<ProgressMessage> progress)
        {
            Results.Clear();

            var docs = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected);

            int count = 0;
            // Count is 1-based inside the loop, so the progress shows "1 of N" through "N of N".
            int total = docs.Count();

            foreach (var test in docs)
            {
                count++;
                progWindow.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument, count, total, test.Name), count, total);

                // Existing recognition results may be reused, depending on UseExistingRecogFiles,
                // and they are attached to the document's first media before the locator runs.
                var ocrResults = OcrResultHandler.LoadOcrResults(test.FullName, UseExistingRecogFiles);
                var wfd = new WorkflowDocument(Path.GetFileName(test.FullName), test.FullName);
                wfd.Media[0].OcrResults = ocrResults;

                // This uses the base class's current `cts` token; this method does not create a
                // source of its own.
                Locator.Execute(null, new List<WorkflowDocument> { wfd }, 0, progress, cts.Token);
                OcrResultHandler.StoreOcrResults(wfd);

                // Only the first locator result per document is kept, even when multiple matches
                // are allowed.
                var res = (Locator as FunctionFileLocator).Results?.FirstOrDefault();
                if (res != null)
                {
                    res.FileNameFull = test.FullName;
                    res.Document = wfd;
                    Results.Add(new LocatorFunctionFileResultViewModel(res, this));
                }
                else
                {
                    // A document with no result still gets a row, with no Type or SubType set, so
                    // every selected document appears in Results.
                    Results.Add(new LocatorFunctionFileResultViewModel(new FunctionFileLocatorResult { FileNameFull = test.FullName, Document = wfd }, this));
                }
            }

            return (null);
        }

        protected override void ProcessResultsFile()
        {
            try
            {
                int matches = 0;
                int mismatches = 0;

                // Earlier comparison data is cleared so that a second check does not append
                // duplicate columns.
                Results.ToList().ForEach(p => p.MatchList.Clear());

                var lines = System.IO.File.ReadAllLines(ResultsFileName);
                // The first line is taken as the header row, and its column names become the keys
                // in each result's MatchList. A file with no lines makes lines[0] throw, and the
                // catch reports it.
                string[] headers = lines[0].Split(';');

                for (int i = 1; i < lines.Count(); i++)
                {
                    var data = lines[i].Split(';');

                    // Rows are matched to results by file name, ignoring case, using the first
                    // column. A row with no matching result is counted in `mismatches`.
                    var res = Results.FirstOrDefault(p => p.Result.FileName.Equals(data[0], StringComparison.InvariantCultureIgnoreCase));
                    if (res != null)
                    {
                        bool match = true;

                        for (int x = 1; x < data.Length; x++)
                        {
                            if (x == 1)
                            {
                                // Because `!` binds to the nullable comparison, a null Type gives
                                // null and `?? false` turns that into false, so the row is not
                                // marked as failing. For example, Type "Invoice" compared with "
                                // invoice " matches after Trim.
                                if (!res.Result.Type?.Equals(data[1].Trim(), StringComparison.InvariantCultureIgnoreCase) ?? false)
                                {
                                    match = false;
                                }
                            }

                            if (ContainsSubType)
                            {
                                if (x == 2)
                                {
                                    if (!res.Result.SubType?.Equals(data[2].Trim(), StringComparison.InvariantCultureIgnoreCase) ?? false)
                                    {
                                        match = false;
                                    }
                                }

                                // When ContainsSubType is on, HasSubType is set for every row that
                                // reaches this point, even when the SubType column is absent.
                                res.HasSubType = true;
                            }

                            // Each data row needs no more columns than the header row; otherwise
                            // headers[x] throws and the whole check ends in the catch.
                            res.MatchList.Add(headers[x], data[x].Trim());
                        }

                        if (match)
                        {
                            matches++;
                        }
                    }
                    else
                    {
                        mismatches++;
                    }
                }

                // The same items are re-added in the same order, which raises change notifications
                // for views bound to Results.
                var sortResults = Results.ToList();

                Results.Clear();
                Results.AddRange(sortResults);

                // The popup receives the total result count, the matches, the count left after
                // subtracting matches and `mismatches`, and `mismatches`. For example, 10 results
                // with 6 matches and 1 unmatched row give 10, 6, 3, 1.
                MessageHandler.SendPopupMessage(Resources.Message_LocatorResults_Title,
                    string.Format(Resources.Message_LocatorResults, Results.Count, matches, Results.Count - matches - mismatches, mismatches));
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }

        protected override void UpdateResultsFile()
        {
            try
            {
                List<string> lines;

                // When no results file exists yet, the user is asked for a location, and the file
                // is created with only the header line.
                if (string.IsNullOrWhiteSpace(ResultsFileName) || !File.Exists(ResultsFileName))
                {
                    var sh = new SaveFileDialog();
                    sh.DefaultExt = ".csv";
                    sh.Filter = "Csv Files (.csv)|*.csv";
                    sh.FileName = "Results.csv";

                    if (sh.ShowDialog().GetValueOrDefault())
                    {
                        ResultsFileName = sh.FileName;
                    }

                    File.WriteAllText(ResultsFileName, @"FileName;Type;SubType");
                }

                lines = File.ReadAllLines(ResultsFileName).ToList();

                foreach (var res in Results)
                {
                    // Existing lines are found by a case-insensitive prefix match on the file
                    // name.
                    var line = lines.FirstOrDefault(p => p.StartsWith(res.Result.FileName, StringComparison.OrdinalIgnoreCase));
                    if (line == null)
                    {
                        // A result with no line in the file is appended as FileName;Type;SubType.
                        lines.Add(res.Result.FileName + ';' + res.Result.Type + ';' + res.Result.SubType);
                    }
                    else if (string.IsNullOrWhiteSpace(line.Split(';')[1]))
                    {
                        lines[lines.IndexOf(line)] = res.Result.FileName + ';' + res.Result.Type + ';' + res.Result.SubType;
                    }
                }

                File.WriteAllLines(ResultsFileName, lines);

                // Re-evaluated because the results file may have just been created, which can make
                // the check command executable.
                ProcessResultsFileCommand.InvalidateCanExecute();
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }
    }
}
