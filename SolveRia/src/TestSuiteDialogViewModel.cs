/*
 * Loads a test suite from its JSON file, or starts an empty one, and lets the dialog edit it
 * through properties that read and write the suite directly. List properties are shown as
 * ';'-joined text and split back on each set. Choosing a workflow changes which extraction
 * activities can be picked. Save writes the suite, asking for a location when it has none or on
 * Save As. It then hands the path to the test documents view and closes the dialog window.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Edits a test suite file: the document folders, the workflow and its extraction activity
    /// that runs them, the fields shown and the results file.
    /// </summary>
    public class TestSuiteDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Null for a new suite until a location is picked; a null path makes Save ask for one.
        /// </summary>
        private string fileName;
        private DelegateCommand saveCommand;
        private DelegateCommand saveAsCommand;

        public TestSuiteDialogViewModel(string fileName, bool isNew)
        {
            if (!isNew)
            {
                // Set before reading, so Save writes back to this path even when loading failed
                // and an empty suite is being edited.
                this.fileName = fileName;
                try
                {
                    Suite = JsonConvert.DeserializeObject<TestSuiteModel>(File.ReadAllText(fileName));
                }
                catch (Exception ex)
                {
                    // A read or parse error is shown as a popup instead of being thrown from the
                    // constructor.
                    MessageHandler.SendPopupError(Properties.Resources.TestSuiteDialog_Error_Title, Properties.Resources.TestSuiteDialog_Error_CannotLoadFile + ": " + ex.Message);
                }
            }
            // Covers new suites, failed loads and a file whose JSON is just null.
            Suite ??= new TestSuiteModel();
        }

        public TestSuiteModel Suite { get; }

        /// <summary>
        /// The document folders, separated by ';'.
        /// </summary>
        public string DocumentFolders
        {
            get { return string.Join(";", Suite.DocumentFolders); }
            set
            {
                // Blank pieces are dropped and the rest trimmed: " a; ;b " becomes ["a", "b"], and
                // null becomes an empty list.
                Suite.DocumentFolders = (value ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                OnPropertyChanged("DocumentFolders");
            }
        }

        public string ResultsFile
        {
            get { return Suite.ResultsFile; }
            set { Suite.ResultsFile = value; OnPropertyChanged("ResultsFile"); }
        }

        public List<SettingsProfile> Workflows => ProfilesCollection.WorkflowProfiles;

        public SettingsProfile SelectedWorkflow
        {
            // Null when the stored id matches no profile, as with Guid.Empty.
            get { return Workflows.FirstOrDefault(p => p.Id.Equals(Suite.WorkflowId)); }
            set
            {
                Suite.WorkflowId = value?.Id ?? Guid.Empty;
                OnPropertyChanged("SelectedWorkflow");
                // Activities depends on the selected workflow, so the list must be refreshed too.
                OnPropertyChanged("Activities");
            }
        }

        /// <summary>
        /// The extraction activities of the selected workflow.
        /// </summary>
        public List<IActivityContainer> Activities => (SelectedWorkflow as Workflow)?.Activities.Where(p => p.ActivitySettings is IExtractionSettings).ToList() ?? new List<IActivityContainer>();

        public IActivityContainer SelectedActivity
        {
            // The stored id is kept when the workflow changes; this then returns null until an
            // activity of the new workflow is chosen.
            get { return Activities.FirstOrDefault(p => p.Id.Equals(Suite.ActivityId)); }
            set { Suite.ActivityId = value?.Id ?? Guid.Empty; OnPropertyChanged("SelectedActivity"); }
        }

        /// <summary>
        /// The fields shown, separated by ';'; empty shows every field.
        /// </summary>
        public string Fields
        {
            get { return string.Join(";", Suite.Fields); }
            set
            {
                Suite.Fields = (value ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                OnPropertyChanged("Fields");
            }
        }

        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // The command parameter must be the dialog's RadWindow, which Save closes.
                    saveCommand = new DelegateCommand(p => Save((RadWindow)p, false), p => true);
                }
                return saveCommand;
            }
        }

        public DelegateCommand SaveAsCommand
        {
            get
            {
                if (saveAsCommand == null)
                {
                    saveAsCommand = new DelegateCommand(p => Save((RadWindow)p, true), p => true);
                }
                return saveAsCommand;
            }
        }

        /// <summary>
        /// Writes the suite (a new one, or saved as, to the file the user picks) and makes it the
        /// suite of the test documents view.
        /// </summary>
        private void Save(RadWindow w, bool saveAs)
        {
            if (saveAs || fileName == null)
            {
                var browse = new BrowseHandler { DefaultExtension = ".otf", DefaultFilter = "Brateria Test File (.otf)|*.otf" };
                if (!browse.SaveFileDialog())
                {
                    // Cancelling keeps the old path and leaves the dialog open.
                    return;
                }
                fileName = browse.SelectedLocation;
            }
            Suite.Save(fileName);
            TestDocumentsViewModel.Instance.TestSuiteFile = fileName;
            w.DialogResult = true;
            w.Close();
        }
    }
}
