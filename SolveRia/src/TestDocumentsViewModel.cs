/*
 * Lists the test documents in a chosen folder, filtered by the selected image and PDF formats, and
 * keeps the five most recently used document folders and test suite files in MainSettings. Setting
 * a format flag or the folder re-runs the folder scan into Documents, and the MRU list getters
 * rebuild themselves from settings on every read. Commands open browse dialogs, open the test
 * suite dialog modeless for a new or existing suite, or process the suite; edit and process are
 * enabled only while the suite file exists. TestSuiteModel reads the suite JSON from disk on each
 * access. A progress dialog runs on its own STA thread with its own dispatcher, and its cancel
 * button cancels cts.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public partial class TestDocumentsViewModel : ViewModelBase
    {
        /// <summary>
        /// Cancelled by the progress dialog's cancel action, which calls Cancel on it directly, so
        /// it must be assigned before that dialog can be cancelled.
        /// </summary>
        protected CancellationTokenSource cts;
        /// <summary>
        /// Created on the progress thread by ShowProgWindow; SendMessage and
        /// InitializeProgressWindow write to it, so they need InitializeProgressWindow to have
        /// returned first.
        /// </summary>
        protected TestSuiteProgressDialog progWindow;
        /// <summary>
        /// Signalled by ShowProgWindow once progWindow is created and shown;
        /// InitializeProgressWindow blocks on it so progWindow is never read while still null.
        /// </summary>
        protected internal static EventWaitHandle _progressWindowWaitHandle;
        public TestDocumentsViewModel()
        {
        }

        /// <summary>
        /// Shared instance built at type initialisation; the public constructor still lets other
        /// instances be made, each with its own document list.
        /// </summary>
        static readonly TestDocumentsViewModel instance = new TestDocumentsViewModel();
        public static TestDocumentsViewModel Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Format flags: each setter re-scans the folder only when the value actually changes.
        /// </summary>
        private bool usePng;
        public bool UsePng
        {
            get
            {
                return usePng;
            }
            set
            {
                if (usePng != value)
                {
                    usePng = value;
                    OnPropertyChanged("UsePng");
                    LoadDocumentSet();
                }
            }
        }

        private bool useTif;
        public bool UseTif
        {
            get
            {
                return useTif;
            }
            set
            {
                if (useTif != value)
                {
                    useTif = value;
                    OnPropertyChanged("UseTif");
                    LoadDocumentSet();
                }
            }
        }

        private bool useJpeg;
        public bool UseJpeg
        {
            get
            {
                return useJpeg;
            }
            set
            {
                if (useJpeg != value)
                {
                    useJpeg = value;
                    OnPropertyChanged("UseJpeg");
                    LoadDocumentSet();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so a newly set folder lists PDFs before any flag is touched.
        /// </summary>
        private bool usePdf = true;
        public bool UsePdf
        {
            get
            {
                return usePdf;
            }
            set
            {
                if (usePdf != value)
                {
                    usePdf = value;
                    OnPropertyChanged("UsePdf");
                    LoadDocumentSet();
                }
            }
        }

        private string textResult;
        public string TextResult
        {
            get
            {
                return textResult;
            }
            // Unlike the flag setters this has no equality check, so each assignment raises the
            // change and re-scans the folder.
            set
            {
                textResult = value;
                OnPropertyChanged("TextResult");
                LoadDocumentSet();
            }
        }

        private string documentsFolder;
        public string DocumentsFolder
        {
            get
            {
                return documentsFolder;
            }
            set
            {
                // Null is ignored. This check is case-sensitive while the MRU match below is not,
                // so changing "C:\Docs" to "c:\docs" still re-scans and then moves the existing
                // entry to the front rather than adding a second one.
                if (value != null && !value.Equals(documentsFolder))
                {
                    documentsFolder = value;
                    // Runs before the MRU update; an empty or missing folder fails
                    // Directory.Exists and just clears Documents.
                    LoadDocumentSet();
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        // Reading the property rebuilds documentsFolderList from settings, which
                        // also creates the field the lines below use directly.
                        var exists = DocumentsFolderList.FirstOrDefault(p => p.Equals(value, StringComparison.InvariantCultureIgnoreCase));
                        if (exists != null)
                        {
                            documentsFolderList.Remove(exists);
                            documentsFolderList.Insert(0, exists);
                        }
                        else
                        {
                            documentsFolderList.Insert(0, value);
                        }
                        if (MainSettings.TestDocumentSet == null)
                        {
                            MainSettings.TestDocumentSet = new StringCollection();
                        }
                        MainSettings.TestDocumentSet.Clear();
                        // Only five entries are persisted. With five saved folders and a new one
                        // inserted at the front, the list briefly holds six and the oldest is
                        // dropped; the next getter read rebuilds from those five.
                        foreach (var s in documentsFolderList.Take(5))
                        {
                            MainSettings.TestDocumentSet.Add(s);
                        }
                    }
                    OnPropertyChanged("DocumentsFolder");
                }
            }
        }


        private string testSuiteFile;
        public string TestSuiteFile
        {
            get
            {
                return testSuiteFile;
            }
            set
            {
                if (value != null && !value.Equals(testSuiteFile))
                {
                    testSuiteFile = value;
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        var exists = TestSuiteFilesList.FirstOrDefault(p => p.Equals(value, StringComparison.InvariantCultureIgnoreCase));
                        if (exists != null)
                        {
                            testSuiteFilesList.Remove(exists);
                            testSuiteFilesList.Insert(0, exists);
                        }
                        else
                        {
                            testSuiteFilesList.Insert(0, value);
                        }
                        if (MainSettings.TestSuiteFiles == null)
                        {
                            MainSettings.TestSuiteFiles = new StringCollection();
                        }
                        MainSettings.TestSuiteFiles.Clear();
                        foreach (var s in testSuiteFilesList.Take(5))
                        {
                            MainSettings.TestSuiteFiles.Add(s);
                        }
                    }
                    OnPropertyChanged("TestSuiteFile");
                    // Both commands' can-execute checks depend on File.Exists(TestSuiteFile), so
                    // bound buttons must re-query after the path changes.
                    EditTestSuiteFileCommand.InvalidateCanExecute();
                    ProcessTestSuiteCommand.InvalidateCanExecute();
                }
            }
        }

        private RadObservableCollection<string> documentsFolderList;
        /// <summary>
        /// Each read clears and refills the collection from MainSettings, so edits made to it that
        /// were not written back to settings are lost on the next read, and bound views see a
        /// reset.
        /// </summary>
        public RadObservableCollection<string> DocumentsFolderList
        {
            get
            {
                if (documentsFolderList == null)
                {
                    documentsFolderList = new RadObservableCollection<string>();
                }
                documentsFolderList.Clear();
                if (MainSettings.TestDocumentSet == null)
                {
                    MainSettings.TestDocumentSet = new StringCollection();
                }
                foreach (var s in MainSettings.TestDocumentSet)
                {
                    documentsFolderList.Add(s);
                }
                return documentsFolderList;
            }
        }

        private RadObservableCollection<string> testSuiteFilesList;
        public RadObservableCollection<string> TestSuiteFilesList
        {
            get
            {
                if (testSuiteFilesList == null)
                {
                    testSuiteFilesList = new RadObservableCollection<string>();
                }
                testSuiteFilesList.Clear();
                if (MainSettings.TestSuiteFiles == null)
                {
                    MainSettings.TestSuiteFiles = new StringCollection();
                }
                foreach (var s in MainSettings.TestSuiteFiles)
                {
                    testSuiteFilesList.Add(s);
                }
                return testSuiteFilesList;
            }
        }

        /// <summary>
        /// Builds a pipe-separated pattern list in the fixed order jpg, tif, pdf, png. With UseTif
        /// and UsePdf set it becomes "*.tif|*.tiff|*.pdf"; the separator is added only when
        /// something precedes it.
        /// </summary>
        private void LoadDocumentSet()
        {
            if (Directory.Exists(documentsFolder))
            {
                string searchString = "";                
                if (UseJpeg)
                {
                    searchString += "*.jpg|*.jpeg";
                }

                if (UseTif)
                {
                    searchString += (String.IsNullOrEmpty(searchString) ? "" : "|") + "*.tif|*.tiff";
                }

                if (UsePdf)
                {
                    searchString += (String.IsNullOrEmpty(searchString) ? "" : "|") + "*.pdf";
                }

                if (UsePng)
                {
                    searchString += (String.IsNullOrEmpty(searchString) ? "" : "|") + "*.png";
                }

                var testDocuments = GetFiles(documentsFolder, searchString, SearchOption.TopDirectoryOnly);
                // Cleared only after enumeration succeeds, so if GetFiles throws the previous list
                // stays in place.
                Documents.Clear();
                foreach (var doc in testDocuments)
                {
                    // Each new entry starts selected, so re-scanning discards any earlier
                    // deselection.
                    Documents.Add(new TestDocument(doc));
                }
            }
            else
            {
                Documents.Clear();
            }
        }


        private RadObservableCollection<TestDocument> documents;
        public RadObservableCollection<TestDocument> Documents
        {
            get
            {
                if(documents == null)
                {
                    documents = new RadObservableCollection<TestDocument>();
                }
                return documents;
            }
        }

        /// <summary>
        /// Runs one Directory.GetFiles per pattern, sorts the combined paths, then removes
        /// duplicates while keeping sorted order. Duplicates occur because a three-letter extension
        /// pattern such as "*.tif" also matches ".tiff" files, which "*.tiff" matches too.
        /// </summary>
        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            var searchPatterns = searchPattern.Split('|');
            var files = new List<string>();
            foreach (string sp in searchPatterns)
                files.AddRange(System.IO.Directory.GetFiles(path, sp, searchOption));
            files.Sort();
            return files.Distinct().ToArray();
        }

        /// <summary>
        /// Commands are created lazily once and cached; the browse and new commands are always
        /// enabled.
        /// </summary>
        private DelegateCommand browserFolderCommand;
        public DelegateCommand BrowseFolderCommand
        {
            get
            {
                if (browserFolderCommand == null)
                {
                    browserFolderCommand = new DelegateCommand(
                        p => BrowseFolder(),
                        p => true
                    );
                }
                return browserFolderCommand;
            }
        }

        private DelegateCommand browseTestSuiteFileCommand;
        public DelegateCommand BrowseTestSuiteFileCommand
        {
            get
            {
                if (browseTestSuiteFileCommand == null)
                {
                    browseTestSuiteFileCommand = new DelegateCommand(
                        p => BrowseTestSuiteFile(),
                        p => true
                    );
                }
                return browseTestSuiteFileCommand;
            }
        }

        private DelegateCommand newTestSuiteFileCommand;
        public DelegateCommand NewTestSuiteFileCommand
        {
            get
            {
                if (newTestSuiteFileCommand == null)
                {
                    newTestSuiteFileCommand = new DelegateCommand(
                        p => NewTestSuite(),
                        p => true
                    );
                }
                return newTestSuiteFileCommand;
            }
        }

        private DelegateCommand editTestSuiteFileCommand;
        public DelegateCommand EditTestSuiteFileCommand
        {
            get
            {
                if (editTestSuiteFileCommand == null)
                {
                    editTestSuiteFileCommand = new DelegateCommand(
                        p => EditTestSuite(),
                        p => {
                            // Re-evaluated when the TestSuiteFile setter invalidates it, so it
                            // tracks the current path.
                            return File.Exists(TestSuiteFile);
                        }
                    );
                }
                return editTestSuiteFileCommand;
            }
        }


        private DelegateCommand processTestSuiteCommand;
        public DelegateCommand ProcessTestSuiteCommand
        {
            get
            {
                if (processTestSuiteCommand == null)
                {
                    processTestSuiteCommand = new DelegateCommand(
                        p => ProcessTestSuite(),
                        p => {
                            return File.Exists(TestSuiteFile);
                        }
                    );
                }
                return processTestSuiteCommand;
            }
        }
        /// <summary>
        /// Starts in the current folder only if it still exists. Assigning DocumentsFolder triggers
        /// the re-scan and MRU update; a cancelled dialog changes nothing.
        /// </summary>
        private void BrowseFolder()
        {
            BrowseHandler browse = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(DocumentsFolder) && Directory.Exists(DocumentsFolder))
            {
                browse.InitialDirectory = DocumentsFolder;
            }
            if (browse.FolderBrowserDialog())
            {
                DocumentsFolder = browse.SelectedLocation;
            }
        }

        private void BrowseTestSuiteFile()
        {
            BrowseHandler browse = new BrowseHandler();
            browse.DefaultExtension = ".otf";
            browse.DefaultFilter = "Brateria Test File (.otf)|*.otf";
            // The initial directory is the parent of the current suite file, used only if that
            // directory exists.
            if (!String.IsNullOrWhiteSpace(TestSuiteFile) && Directory.Exists(Path.GetDirectoryName(TestSuiteFile)))
            {
                browse.InitialDirectory = Path.GetDirectoryName(TestSuiteFile);
            }
            if (browse.OpenFileDialog())
            {
                TestSuiteFile = browse.SelectedLocation;
            }
        }

        private void EditTestSuite()
        {
            var viewModel = new TestSuiteDialogViewModel(TestSuiteFile, false);
            // Owned by the first application window; Show is modeless, so this returns at once and
            // the dialog edits the file independently.
            var dialog = new TestSuiteDialog() { Owner = (Window)Application.Current.Windows[0], DataContext = viewModel };
            dialog.Show();
        }

        private void NewTestSuite()
        {
            // A null path with the true flag makes the dialog start a new suite rather than load
            // one.
            var viewModel = new TestSuiteDialogViewModel(null, true);
            var dialog = new TestSuiteDialog() { Owner = (Window)Application.Current.Windows[0], DataContext = viewModel };
            dialog.Show();
        }

        /// <summary>
        /// Re-reads and deserialises the file on every access, so callers should keep the result
        /// rather than read it repeatedly. Returns null when the file is missing or when reading or
        /// parsing throws. PreserveReferencesHandling.Objects resolves $id/$ref links, Replace
        /// makes JSON values overwrite constructor defaults instead of merging into them, and
        /// TypeNameHandling.None ignores type names in the file.
        /// </summary>
        internal TestSuiteModel TestSuiteModel
        {
            get
            {
                try
                {
                    if (File.Exists(TestSuiteFile))
                    {
                        TestSuiteModel settings = null;
                        using (StreamReader reader = new StreamReader(TestSuiteFile))
                        {
                            using (var jsonReader = new JsonTextReader(reader))
                            {
                                JsonSerializer json = new JsonSerializer
                                {
                                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                                    PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                                    DefaultValueHandling = DefaultValueHandling.Ignore,
                                    ContractResolver = new WritablePropertiesOnlyResolver(),
                                    TypeNameHandling = TypeNameHandling.None,
                                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                                };
                                settings = json.Deserialize<TestSuiteModel>(jsonReader);
                            }
                        }
                        return settings;
                    }

                }
                catch (Exception)
                {

                }
                return null;
            }
        }

        /// <summary>
        /// Maps message types to display lines: Info is indented by two tabs, Error is framed with
        /// dashes, and Message and Warning pass through unchanged; any other type is dropped.
        /// </summary>
        private async void SendMessage(ProgressMessage message)
        {
            switch (message.Type)
            {
                case ProgressTypes.Message:
                    {
                        progWindow.UpdateProgress(message.Text);
                        break;
                    }
                case ProgressTypes.Info:
                    {
                        progWindow.UpdateProgress("\t\t"+message.Text);
                        break;
                    }
                case ProgressTypes.Error:
                    {
                        progWindow.UpdateProgress("-----------------" + message.Text + "-----------------");
                        break; ;
                    }
                case ProgressTypes.Warning:
                    {
                        progWindow.UpdateProgress(message.Text);
                        break; ;
                    }
            }
        }

        /// <summary>
        /// Runs on the dedicated progress thread. The handle is set only after Show so the waiting
        /// thread sees a ready window; Dispatcher.Run then pumps this thread's messages until the
        /// window's Closed handler shuts that dispatcher down, ending the thread.
        /// </summary>
        protected void ShowProgWindow()
        {
            var cancel = new Action(() =>
            {
                cts.Cancel();
            });
            progWindow = new TestSuiteProgressDialog(cancel);
            progWindow.Header = "Executing test...";
            progWindow.Show();

            progWindow.Closed += (s, e) =>
            {
                // CurrentDispatcher here is the progress thread's dispatcher, since Closed is
                // raised on the thread that owns the window.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
            };
            _progressWindowWaitHandle.Set();
            System.Windows.Threading.Dispatcher.Run();
        }

        /// <summary>
        /// Starts the progress thread and blocks the caller until the window is shown, then writes
        /// the initial text.
        /// </summary>
        protected void InitializeProgressWindow(bool isIndeterminate, string initialText)
        {
            using (_progressWindowWaitHandle = new AutoResetEvent(false))
            {
                var progThread = new Thread(ShowProgWindow);
                // WPF windows need an STA thread; marking it background keeps an open progress
                // window from holding the process alive.
                progThread.SetApartmentState(ApartmentState.STA);
                progThread.IsBackground = true;
                progThread.Start();
                _progressWindowWaitHandle.WaitOne();
            }
            progWindow.UpdateProgress(initialText);
            
        }

        /// <summary>
        /// Busy state and text raise change notifications only when the value differs.
        /// </summary>
        private bool isBusy;
        public bool IsBusy
        {
            get {
                return isBusy;
            }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        private string busyContent;
        public string BusyContent
        {
            get
            {
                return busyContent;
            }
            set
            {
                if (busyContent != value)
                {
                    busyContent = value;
                    OnPropertyChanged("BusyContent");
                }
            }
        }


    }

    /// <summary>
    /// Wraps one file path with a selection flag that starts as true.
    /// </summary>
    public class TestDocument : ViewModelBase
    {
        public TestDocument(string fullName)
        {
            this.FullName = fullName;
        }

        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from FullName on every read; FullName raises no change notification, so bindings
        /// to Name are not refreshed if FullName is reassigned.
        /// </summary>
        public string Name
        {
            get
            {
                return Path.GetFileName(FullName);
            }
        }

        private bool isSelected = true;

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

    }
}
