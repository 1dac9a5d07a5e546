/*
 * Drives a locator editor's tests. Each test creates a token source, opens a progress window on
 * its own STA thread, and waits until that window exists before running the locator through
 * Execute. Alternatives is then filled with the values found. On any error the window is closed
 * through its dispatcher and a popup shows the message. Execute attaches loaded recognition
 * results to each file and stores them again afterwards, and UpdateResultsFile writes Alternatives
 * back as expected values.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Base of the locator editors. A test runs the locator on the test file (ProcessTestFile) or
    /// on the test documents selected in the test suite (ProcessTestDocuments, through
    /// ProcessLocatorMulti); the values found are listed in Alternatives and can be checked against
    /// a results file of "filename;expected" lines.
    /// </summary>
    public class BaseLocatorViewModel : TreeViewItemViewModel, ISettingsObjectViewModel
    {
        /// <summary>
        /// The number of steps the bar spans in the first update of InitializeProgressWindow.
        /// </summary>
        protected const int MaxProgressUpdates = 100;

        /// <summary>
        /// Set at the start of each test; Execute and ProcessLocatorMulti read its token, so they
        /// are only called while a test runs.
        /// </summary>
        protected CancellationTokenSource cts;
        /// <summary>
        /// Created on the progress thread by ShowProgWindow; the tests close it through its
        /// Dispatcher.
        /// </summary>
        protected ProgressDialog progWindow;
        /// <summary>
        /// Signalled by ShowProgWindow once progWindow exists, which releases
        /// InitializeProgressWindow.
        /// </summary>
        protected AutoResetEvent _progressWindowWaitHandle;

        private string testFileName;
        private string resultsFileName;
        private bool isBusy;
        private bool useExistingRecogFiles;
        private DelegateCommand browseTestFileCommand;
        private DelegateCommand processTestFileCommand;
        private DelegateCommand processTestDocumentsCommand;
        private DelegateCommand browseResultsFileCommand;
        private DelegateCommand processResultsFileCommand;
        private DelegateCommand updateResultsFileCommand;

        public BaseLocatorViewModel(BaseLocator locator)
            : base(null, false)
        {
            Locator = locator;
            RegionVm = new RegionViewModel(locator.Region);
        }

        public BaseLocator Locator { get; set; }

        public ISettingsObject SettingsObject
        {
            // The locator itself serves as the settings object.
            get { return Locator; }
        }

        public override string Name
        {
            get { return Locator.Name; }
            set { Locator.Name = value; OnPropertyChanged("Name"); }
        }

        public RegionViewModel RegionVm { get; set; }

        /// <summary>
        /// Whether the recognition settings are shown; editors hide them for the OCR type that
        /// needs none.
        /// </summary>
        public virtual bool ShowRecogSettings
        {
            get { return true; }
        }

        public virtual string SelectedItemValue { get; set; }

        public bool IgnoreEmptyAlternatives
        {
            get { return Locator.IgnoreEmptyAlternatives; }
            set
            {
                Locator.IgnoreEmptyAlternatives = value;
                OnPropertyChanged("IgnoreEmptyAlternatives");
            }
        }

        /// <summary>
        /// The values the last test found.
        /// </summary>
        public RadObservableCollection<LocatorFormatResultViewModel> Alternatives { get; } = new RadObservableCollection<LocatorFormatResultViewModel>();

        public virtual string TestFileName
        {
            get { return testFileName; }
            set
            {
                testFileName = value;
                OnPropertyChanged("TestFileName");
                // The test command needs a non-empty name, so its enabled state is checked again
                // here.
                ProcessTestFileCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// File of "filename;expected value" lines (after a header line) the test results are
        /// checked against.
        /// </summary>
        public string ResultsFileName
        {
            get { return resultsFileName; }
            set
            {
                resultsFileName = value;
                OnPropertyChanged("ResultsFileName");
                // The process command needs the file to exist, so its enabled state is checked
                // again here.
                ProcessResultsFileCommand.InvalidateCanExecute();
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public bool UseExistingRecogFiles
        {
            get { return useExistingRecogFiles; }
            set
            {
                useExistingRecogFiles = value;
                OnPropertyChanged("UseExistingRecogFiles");
            }
        }

        /// <summary>
        /// The last test ran on the test documents (not the test file): the results file applies.
        /// </summary>
        public bool IsTestMulti { get; set; }

        public Visibility ResultsFileVisibility
        {
            get { return IsTestMulti ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Cancels the running test.
        /// </summary>
        public Action ActionCancel { get; set; }

        public DelegateCommand BrowseTestFileCommand
        {
            get { return browseTestFileCommand ??= new DelegateCommand(p => BrowseTestFile()); }
        }

        public DelegateCommand ProcessTestFileCommand
        {
            get { return processTestFileCommand ??= new DelegateCommand(p => ProcessTestFile(), p => !string.IsNullOrEmpty(TestFileName)); }
        }

        public DelegateCommand ProcessTestDocumentsCommand
        {
            get { return processTestDocumentsCommand ??= new DelegateCommand(p => ProcessTestDocuments()); }
        }

        public DelegateCommand BrowseResultsFileCommand
        {
            get
            {
                return browseResultsFileCommand ??= new DelegateCommand(p =>
                {
                    // Offers .csv files; cancelling leaves ResultsFileName as it was.
                    BrowseHandler dialog = new BrowseHandler { DefaultExtension = ".csv", DefaultFilter = "Results files (.csv)|*.csv" };
                    if (dialog.OpenFileDialog())
                        ResultsFileName = dialog.SelectedLocation;
                });
            }
        }

        public DelegateCommand ProcessResultsFileCommand
        {
            // File.Exists gives false for a null or empty name, so the command stays off until an
            // existing file is chosen.
            get { return processResultsFileCommand ??= new DelegateCommand(p => ProcessResultsFile(), p => File.Exists(ResultsFileName)); }
        }

        public DelegateCommand UpdateResultsFileCommand
        {
            get { return updateResultsFileCommand ??= new DelegateCommand(p => UpdateResultsFile()); }
        }

        protected virtual void BrowseTestFile()
        {
            var dialog = new BrowseHandler();
            if (dialog.OpenFileDialog())
                TestFileName = dialog.SelectedLocation;
        }

        /// <summary>
        /// Runs the locator on the test file (with its stored recognition results when
        /// UseExistingRecogFiles) and lists the values found.
        /// </summary>
        protected virtual void ProcessTestFile()
        {
            // Made before the try so that finally can always dispose it.
            cts = new CancellationTokenSource();
            try
            {
                IsBusy = true;
                System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                // Indeterminate bar, since a single-file test has no step count; this call blocks
                // until the progress window exists.
                InitializeProgressWindow(true, "Executing locator ...");
                ConsoleProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(SendMessage);
                // A locator that fails validation is not run; its error texts, one per line,
                // become the popup message.
                List<ValidateResult> validateResults = Locator.Validate();
                if (validateResults.Any())
                    throw new Exception(string.Join(Environment.NewLine, validateResults.Select(p => p.ErrString)));
                Alternatives.Clear();
                // Runs on the calling thread, unlike the documents test, which uses a worker task.
                Alternatives.AddRange(Execute(TestFileName, progress).Select(p => new LocatorFormatResultViewModel(p)));
                progWindow.Dispatcher.Invoke(progWindow.Close);
                // Elapsed time in seconds, for example 2500 ms shows as 2.5.
                MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title, string.Format(Properties.Resources.Message_TestCompleted, stopwatch.ElapsedMilliseconds / 1000f));
            }
            catch (Exception ex)
            {
                // The null check covers a failure before any progress window was made.
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs ProcessLocatorMulti off the UI thread with a progress window and shows what it
        /// returns.
        /// </summary>
        protected virtual async void ProcessTestDocuments()
        {
            // Replaced for this run; the previous run's source was disposed in its finally.
            cts = new CancellationTokenSource();
            IsBusy = true;
            try
            {
                // Determinate bar: ProcessLocatorMulti advances it one step per document.
                InitializeProgressWindow(false, "Executing locator ...");
                ConsoleProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(SendMessage);
                // The locator runs on a pool thread, so the UI and the cancel button stay
                // responsive.
                string result = await Task.Run(() => ProcessLocatorMulti(progress));
                progWindow.Dispatcher.Invoke(progWindow.Close);
                // A null or empty result, which the base ProcessLocatorMulti always gives, shows
                // nothing.
                if (!string.IsNullOrEmpty(result))
                    MessageHandler.SendMessage(result);
            }
            catch (Exception ex)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
                // With cts null, a later cancel from the progress window does nothing.
                cts = null;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the locator on each test document selected and lists the values found.
        /// </summary>
        protected virtual string ProcessLocatorMulti(IProgress<ProgressMessage> progress)
        {
            // The selection is read once at the start, so changing it during the run does not
            // affect this run.
            List<TestDocument> documents = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected).ToList();
            List<IAlternative> found = new List<IAlternative>();
            for (int i = 0; i < documents.Count; i++)
            {
                // Checked between documents; inside a document, cancelling depends on the locator
                // honouring the token.
                cts.Token.ThrowIfCancellationRequested();
                // Shows the 1-based position, for example the third of ten documents sets 3 of 10.
                progWindow.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument, i + 1, documents.Count, documents[i].Name), i + 1, documents.Count);
                found.AddRange(Execute(documents[i].FullName, progress));
            }
            // Alternatives is bound to the UI, so it is filled on the UI thread in one pass after
            // all documents are done.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Alternatives.Clear();
                Alternatives.AddRange(found.Select(p => new LocatorFormatResultViewModel(p)));
            });
            return null;
        }

        /// <summary>
        /// The locator's values on the file; the recognition results are stored beside it.
        /// </summary>
        protected List<IAlternative> Execute(string fileName, IProgress<ProgressMessage> progress)
        {
            WorkflowDocument doc = new WorkflowDocument(Path.GetFileName(fileName), fileName);
            // The UseExistingRecogFiles flag is passed to LoadOcrResults, which decides whether
            // stored results are used.
            doc.Media[0].OcrResults = OcrResultHandler.LoadOcrResults(fileName, UseExistingRecogFiles);
            // A null result counts as no values found.
            List<IAlternative> found = Locator.Execute(null, new List<WorkflowDocument> { doc }, 0, progress, cts.Token) ?? new List<IAlternative>();
            // Stored after the locator ran, so recognition done during this run is kept for later
            // tests.
            OcrResultHandler.StoreOcrResults(doc);
            // Each value records its file and document; UpdateResultsFile groups the values by
            // this file name.
            found.ForEach(p => { p.FileNameFull = fileName; p.Document = doc; });
            return found;
        }

        /// <summary>
        /// Checks the values found against the results file; the editors that have results
        /// override it.
        /// </summary>
        protected virtual void ProcessResultsFile()
        {
        }

        /// <summary>
        /// Writes the values found into the results file, a line a file.
        /// </summary>
        protected virtual void UpdateResultsFile()
        {
            if (string.IsNullOrWhiteSpace(ResultsFileName))
                return;
            // Overwrites the file and keeps only the first value of each file, without its folder;
            // for example two values from a.pdf, 10 then 12, give the line a.pdf;10.
            File.WriteAllLines(ResultsFileName, new[] { "FileName;Value" }.Concat(Alternatives.GroupBy(p => p.Alternative.FileNameFull).Select(p => Path.GetFileName(p.Key) + ";" + p.First().Alternative.Value)));
            // The file may exist only now, so the process command's state is checked again.
            ProcessResultsFileCommand.InvalidateCanExecute();
        }

        protected virtual void SendMessage(ProgressMessage message)
        {
            // Error messages go to the error channel, all others to the message channel.
            if (message.Type == ProgressTypes.Error)
                MessageHandler.SendError(message.Text);
            else
                MessageHandler.SendMessage(message.Text);
        }

        protected void ShowProgWindow()
        {
            // Cancel runs ActionCancel when it is set, otherwise it cancels cts if one is still
            // there.
            progWindow = new ProgressDialog(() => (ActionCancel ?? (() => cts?.Cancel()))());
            // Closing the window ends this thread's dispatcher loop, so the thread can finish.
            progWindow.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            progWindow.Show();
            // Signals only after Show, so the waiting caller can use progWindow right away.
            _progressWindowWaitHandle.Set();
            // Runs this thread's message loop until the window's Closed handler shuts it down.
            Dispatcher.Run();
        }

        /// <summary>
        /// Opens the progress window on its own STA thread and shows message in it.
        /// </summary>
        protected void InitializeProgressWindow(bool indeterminate, string message)
        {
            // A new handle for each window; the progress thread signals it once.
            _progressWindowWaitHandle = new AutoResetEvent(false);
            var progressWindowThread = new Thread(ShowProgWindow);
            // WPF windows need an STA thread.
            progressWindowThread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if the window is left open.
            progressWindowThread.IsBackground = true;
            progressWindowThread.Start();
            // Blocks the caller until ShowProgWindow has created and shown the window.
            _progressWindowWaitHandle.WaitOne();
            progWindow.SetProgressBarType(indeterminate);
            // Starts the bar at 0 of MaxProgressUpdates, showing the message.
            progWindow.UpdateProgress(message, 0, MaxProgressUpdates);
        }
    }
}
