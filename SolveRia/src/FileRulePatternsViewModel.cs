/*
 * Tests a file rule pattern against a full file name, a folder name and a semicolon-separated list
 * of files typed by the user. The constructor labels test fields 1, 3 and 4, so those are the ones
 * shown, while field 2 stays hidden. TestPattern turns the inputs into an ImportInfo of type File
 * with one child document per file. It runs the selected pattern's IsMatch on a background task
 * and stores a matched or not-matched text in TestResult. It then reports the elapsed time and
 * notifies the view.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using System;
using System.Threading;
using Telerik.Windows.Data;

namespace SolveRia
{
    public sealed class FileRulePatternsViewModel : BaseRulePatternsViewModel
    {
        /// <summary>
        /// TestField2Label is left unset, so by the base visibility rule the file-name field stays
        /// hidden even though TestFileName maps onto it.
        /// </summary>
        public FileRulePatternsViewModel(RulePattern pattern, RuleSettingsViewModel parent)
            : base(pattern, parent)
        {
            TestField1Label = Resources.Message_RuleSettings_FullFileName;
            TestField3Label = Resources.Message_RuleSettings_FullFolderName;
            TestField4Label = Resources.Message_RuleSettings_FilesInFolder;
        }
         
        private RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>> patternTreeViewItems;

        /// <summary>
        /// Created on first access; whenever the collection is empty a root node wrapping
        /// RulePattern is added, so the tree always has at least one item to bind to.
        /// </summary>
        public RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>> PatternTreeViewItems
        {
            get
            {
                if (patternTreeViewItems == null)
                {
                    this.patternTreeViewItems = new RadObservableCollection<PatternTreeViewModel<RulePatternTypes, RulePattern>>();
                }

                if (this.patternTreeViewItems.Count == 0)
                {
                    this.patternTreeViewItems.Add(new PatternTreeViewModel<RulePatternTypes, RulePattern>(this, RulePattern, true));
                }

                return patternTreeViewItems;
            }
        }

        /// <summary>
        /// Named wrappers over the base slots: full file name is field 1, file name field 2, folder
        /// field 3, files in folder field 4.
        /// </summary>
        public string TestFullFileName
        {
            get { return TestField1Value; }
            set { TestField1Value = value; }
        }

        public string TestFileName
        {
            get { return TestField2Value; }
            set { TestField2Value = value; }
        }

        public string TestFullFolderName
        {
            get { return TestField3Value; }
            set { TestField3Value = value; }
        }

        public string TestFilesInFolder
        {
            get { return TestField4Value; }
            set { TestField4Value = value; }
        }

        /// <summary>
        /// async void because it is started from the command; every exception from the run is
        /// caught inside, so none escapes to the caller.
        /// </summary>
        protected async override void TestPattern()
        {
            // With no node selected nothing runs, TestResult keeps its old text and no
            // notification is raised.
            if (SelectedPattern == null)
                return;


            // The token source belongs to this single run and is disposed in finally once the task
            // has ended.
            CancellationTokenSource cts = new CancellationTokenSource();
            try
            {
                var info = new ImportInfo(ImportObjectTypes.File);
                info.FileNameFull = this.TestFullFileName;
                info.FolderNameFull = this.TestFullFolderName;

                // The full file name itself becomes a child document, passed as both constructor
                // arguments.
                if (!string.IsNullOrEmpty(TestFullFileName))
                    info.Children.Add(new WorkflowDocument(this.TestFullFileName, this.TestFullFileName));

                if (!string.IsNullOrEmpty(TestFilesInFolder))
                {
                    // Each part becomes a child document, e.g. "a.pdf;b.pdf" adds two children;
                    // "a.pdf;" also adds one child with an empty name, since Split keeps empty
                    // entries.
                    foreach (var item in this.TestFilesInFolder.Split(';'))
                    {
                        info.Children.Add(new WorkflowDocument(item, item));
                    }
                }                

                // Progress<T> captures the current synchronization context, so reports raised by
                // IsMatch on the worker thread run SendMessage on the UI thread.
                var progress = new Progress<ProgressMessage>((ProgressMessage data) => { SendMessage(data); });
                var processStart = DateTime.Now;
                // IsMatch runs off the UI thread; TestResult is written there, but the view is
                // only told about it after the await returns.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    bool match = SelectedPattern.Pattern.IsMatch(info, false, progress, cts.Token, Global.LoadedConfigId, null, false);
                    TestResult = match ? Resources.Message_RuleSettings_PatternMatched : Resources.Message_Error_Rule_Settings_PatternMatched;
                }, cts.Token);

                var processEndTime = DateTime.Now;
                // The elapsed time is truncated to whole seconds by the int cast, e.g. 2.9 seconds
                // is reported as 2.
                MessageHandler.SendMessage("Pattern test completed. Process time: " + ((int)(processEndTime - processStart).TotalSeconds) + " seconds");
            }
            catch (OperationCanceledException)
            {
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                // Failures appear both in the result text and in a popup titled with the
                // pattern-testing resource.
                this.TestResult = "Error: " + ex.Message;
                MessageHandler.SendPopupError(Resources.Message_PatternTesting_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
            }

            // Reached after success, cancellation or error, so the view rereads TestResult in all
            // three cases.
            this.OnPropertyChanged("TestResult");
        }
    }   
}
