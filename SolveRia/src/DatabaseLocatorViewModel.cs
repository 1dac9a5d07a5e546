/*
 * Backs the designer view for a database locator: it lines the locator's fields up with the chosen
 * database's selected columns, wraps them in field view models and shows locator results in a grid
 * bound to DataList. A single-file test and a multi-document test both run the locator on OCR
 * results and rebuild the grid, each with its own column layout. ProcessResultsFile then compares
 * the multi-document grid against a semicolon-separated expected-results file and writes per-field
 * match codes back into it. Selecting a database regenerates the fields, and disposal unloads
 * every local database.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class DatabaseLocatorViewModel : BaseLocatorViewModel
    {
        RadObservableCollection<LocatorDatabaseFieldViewModel> fields;
        List<BaseDataset> databasesList;
        DelegateCommand showFieldsFoundCommand;

        /// <summary>
        /// The constructor first reports fields whose quote-stripped name has no case-insensitive
        /// match among the sorted selected columns, and flags when there are more columns than
        /// fields; generation runs only if the user confirms. It then rebuilds Fields in column
        /// order, dropping unmatched fields. Example: columns [B, A] sort to [A, B]; fields
        /// ["\"B\"", A, C] report C as missing, and unless regeneration replaces them the list
        /// becomes [A, "\"B\""] with C removed.
        /// </summary>
        public DatabaseLocatorViewModel(BaseLocator locator) : base(locator)
        {
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrSettingsProfiles, (Locator as DatabaseLocator).OcrSettings, typeof(OcrSettingsViewModel), Locator, this);
            LocatorFilterVm = new LocatorFilterViewModel(locator);
            DatabaseLocator.Database?.SelectedColumns.Sort();
            StringBuilder sb = new StringBuilder();
            foreach (IDatabaseLocatorField field in DatabaseLocator.Fields)
            {
                if (DatabaseLocator.Database != null && !DatabaseLocator.Database.SelectedColumns.Any(p => p.Equals(field.Name.Replace("\"", ""), StringComparison.InvariantCultureIgnoreCase)))
                {
                    sb.AppendLine(String.Format(Properties.Resources.DatabaseLocator_DatabaseFieldMissing, field.Name));
                }
            }
            if (DatabaseLocator.Database?.SelectedColumns.Count > DatabaseLocator.Fields.Count)
            {
                sb.AppendLine(Properties.Resources.DatabaseLocator_DatabaseFieldMappingMissing);
            }

            if (sb.Length > 0)
            {
                if (MessageHandler.SendConfirm(Properties.Resources.DatabaseLocator_DatabaseFieldMismatch_Title, sb.ToString()))
                {
                    DatabaseLocator.GenerateFields();
                }
            }

            //make sure we have the right fields including the correct order
            if (DatabaseLocator.Database != null)
            {
                List<IDatabaseLocatorField> fields = new List<IDatabaseLocatorField>();
                foreach (string col in DatabaseLocator.Database.SelectedColumns)
                {
                    IDatabaseLocatorField field = DatabaseLocator.Fields.FirstOrDefault(p => p.Name.Replace("\"", "").Equals(col, StringComparison.InvariantCultureIgnoreCase));
                    if (field != null)
                    {
                        fields.Add(field);
                    }
                }
                DatabaseLocator.Fields = fields;
            }

            // Each field view model is built only after the reorder, so the view list matches
            // DatabaseLocator.Fields index for index; ProcessResultsFile relies on this when it
            // pairs Fields[i] with grid column i + 2.
            DatabaseLocator.Fields.ForEach(p => Fields.Add(new LocatorDatabaseFieldViewModel(p, this)));

            // Clearing old results makes the following grid update show only the column headers.
            DatabaseLocator.Results?.Clear();

            UpdateResultsGrid();
        }

        public DatabaseLocator DatabaseLocator => Locator as DatabaseLocator;
        public LocatorFilterViewModel LocatorFilterVm { get; set; }
        public ProfileStringSelectViewModel RecognitionSettingsVm { get; set; }

        public RadObservableCollection<LocatorDatabaseFieldViewModel> Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = new RadObservableCollection<LocatorDatabaseFieldViewModel>();
                }
                return fields;
            }
        }

        public List<IDatabaseLocatorGroup> Groups => DatabaseLocator.Groups;

        /// <summary>
        /// The OCR type is read and written through a FormatLocator cast of the same locator
        /// object.
        /// </summary>
        public LocatorOcrTypes LocatorOcrType
        {
            get => (DatabaseLocator as FormatLocator).LocatorOcrType;
            set
            {
                if ((DatabaseLocator as FormatLocator).LocatorOcrType != value)
                {
                    (DatabaseLocator as FormatLocator).LocatorOcrType = value;
                    OnPropertyChanged("LocatorOcrType");
                    // ShowRecogSettings is derived from LocatorOcrType, so it is raised as well.
                    OnPropertyChanged("ShowRecogSettings");
                }
            }
        }

        public override bool ShowRecogSettings => LocatorOcrType != LocatorOcrTypes.AlreadyRecognized;

        public string DynamicDatabaseFieldName
        {
            get => DatabaseLocator.DynamicDatabaseFieldName;
            set
            {
                if (DatabaseLocator.DynamicDatabaseFieldName != value)
                {
                    DatabaseLocator.DynamicDatabaseFieldName = value;
                    OnPropertyChanged("DynamicDatabaseFieldName");
                }
            }
        }

        public int MaxResults
        {
            get => DatabaseLocator.MaxResults;
            set
            {
                if (DatabaseLocator.MaxResults != value)
                {
                    DatabaseLocator.MaxResults = value;
                    OnPropertyChanged("MaxResults");
                }
            }
        }

        /// <summary>
        /// With no database on the locator, the getter returns the "&lt;None&gt;" placeholder at
        /// index 0 of DatabasesList, so a selector always has an item to show.
        /// </summary>
        public BaseDataset Database
        {
            get
            {
                if (DatabaseLocator.Database == null)
                {
                    return DatabasesList.First();
                }
                return DatabaseLocator.Database;
            }

            set
            {
                if (DatabaseLocator.Database != value)
                {
                    // Choosing the placeholder clears the database; any other choice is stored
                    // through an `as LocalDatabase` cast, which stores null for a dataset of
                    // another type.
                    if (value.Name.Equals("<None>"))
                    {
                        DatabaseLocator.Database = null;
                    }
                    else
                    {
                        DatabaseLocator.Database = value as LocalDatabase;
                    }
                    // Fields are regenerated for the new database and the view list is rebuilt
                    // from them, so old field view models never outlive a database change.
                    DatabaseLocator.Fields.Clear();
                    DatabaseLocator.GenerateFields();
                    OnPropertyChanged("Database");

                    Fields.Clear();

                    DatabaseLocator.Fields.ForEach(p => Fields.Add(new LocatorDatabaseFieldViewModel(p, this)));
                }
            }
        }

        /// <summary>
        /// The list is a snapshot taken on first access, with the "&lt;None&gt;" placeholder
        /// inserted at position 0; databases added to the collection afterwards do not appear in
        /// it.
        /// </summary>
        public List<BaseDataset> DatabasesList
        {
            get
            {
                if (databasesList == null)
                {
                    databasesList = DatabasesCollection.LocalDatabases.ToList();
                    databasesList.Insert(0, new LocalDatabase() { Name = "<None>" });
                }

                return databasesList;
            }
        }

        public DelegateCommand ShowFieldsFoundCommand
        {
            get
            {
                if (showFieldsFoundCommand == null)
                {
                    // The command's can-execute check always returns true.
                    showFieldsFoundCommand = new DelegateCommand(p => ShowFieldsFound(), p => true);
                }
                return showFieldsFoundCommand;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                // Every local database is unloaded, not just the one this locator uses.
                DatabasesCollection.LocalDatabases.ForEach(p => (p as LocalDatabase)?.UnloadDatabase());
            }
        }

        DataView dataList;
        public DataView DataList
        {
            get => dataList;
            set
            {
                dataList = value;
                OnPropertyChanged("DataList");
            }
        }

        protected override void ProcessTestFile()
        {
            // A new token source is created for each test run and disposed in finally, so a cancel
            // action bound to it only affects this run.
            cts = new CancellationTokenSource();
            ActionCancel = () => cts.Cancel();

            IsTestMulti = false;
            OnPropertyChanged("ResultsFileVisibility");
            try
            {

                ConsoleProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(data => SendMessage(data));

                List<OcrResult> results = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);

                Stopwatch sw = new Stopwatch();


                WorkflowDocument doc = new WorkflowDocument(System.IO.Path.GetFileName(TestFileName), TestFileName);
                // The loaded OCR results are attached to the document's first media entry, which
                // is where Execute is given them.
                doc.Media[0].OcrResults = results;

                InitializeProgressWindow(true, "Executing locator ...");

                // Any validation errors are joined into one exception message, which the general
                // catch shows as an error popup before anything executes.
                var validation = Locator.Validate();

                if (validation.Any())
                {
                    throw new Exception(string.Join(Environment.NewLine, validation.Select(p => p.ErrString)));
                }

                (Locator as DatabaseLocator).Database.DesignerLocatorTemp = Locator;


                (Locator as DatabaseLocator).Database.LoadDataListLocator();

                // The stopwatch covers only execution and closing the progress window, not OCR
                // loading or validation; 2350 ms is reported as 2.35 seconds.
                sw.Start();
                Locator.Execute(null, new List<WorkflowDocument>() { doc }, 0, progress, cts.Token, false, ".*", null, false);
                progWindow.Dispatcher.Invoke(progWindow.Close);
                sw.Stop();

                OcrResultHandler.StoreOcrResults(doc);
                // The single-file test shows its results in the smaller UpdateResultsGrid layout,
                // not the multi-document layout.
                UpdateResultsGrid();

                MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title, string.Format(Properties.Resources.Message_TestCompleted, (float)sw.ElapsedMilliseconds / 1000));
            }
            catch (AggregateException ex)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                // AggregateException is checked before OperationCanceledException, so a
                // cancellation wrapped by a task is still reported as a cancellation rather than
                // an error.
                if (ex.InnerExceptions.Any(p => p is OperationCanceledException))
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.InnerException.Message);
                }
            }
            catch (OperationCanceledException ex)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                progWindow?.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                cts.Dispose();
                IsBusy = false;
            }

            // The first application window is brought to the front once the run ends, whatever the
            // outcome.
            Application.Current.Windows[0].Activate();
        }

        protected override string ProcessLocatorMulti(IProgress<CECommon.Structures.ProgressMessage> progress)
        {
            // The cancel action reads cts when it is invoked, so it cancels whichever token source
            // the field holds at that moment.
            ActionCancel = () => cts.Cancel();
            progWindow.ActionCancel = ActionCancel;

            IsTestMulti = true;
            OnPropertyChanged("ResultsFileVisibility");

            if (DatabaseLocator.Fields?.Any() == true)
            {

                // Multi-document layout: Filename(0), Confidence(1), one column per field from
                // index 2, then CEDirectory, IsMatching, IsFound, IsFoundMatch and IndexOrg. With
                // n fields there are n + 7 columns, so Count-5 is CEDirectory, Count-4 IsMatching,
                // Count-3 IsFound, Count-2 IsFoundMatch and Count-1 IndexOrg.
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("Filename"));
                dt.Columns.Add(new DataColumn("Confidence"));
                DatabaseLocator.Fields.ForEach(p => dt.Columns.Add(new DataColumn(p.Name)));
                dt.Columns.Add(new DataColumn("CEDirectory"));
                dt.Columns.Add(new DataColumn("IsMatching"));
                dt.Columns.Add(new DataColumn("IsFound"));
                dt.Columns.Add(new DataColumn("IsFoundMatch"));
                dt.Columns.Add(new DataColumn("IndexOrg"));

                // testDocs is a deferred query: Count() and the foreach each evaluate it again
                // against the current selection.
                IEnumerable<TestDocument> testDocs = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected);

                int proc = 0;
                List<LocalDbData> savedResults = new List<LocalDbData>();

                int totalelements = testDocs.Count();
                foreach (TestDocument doc in testDocs)
                {
                    proc++;
                    progWindow.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument, proc, totalelements, doc.Name), proc, totalelements);

                    List<OcrResult> results = OcrResultHandler.LoadOcrResults(doc.FullName, UseExistingRecogFiles);

                    WorkflowDocument wfd = new WorkflowDocument(System.IO.Path.GetFileName(doc.FullName), doc.FullName);
                    wfd.Media[0].OcrResults = results;

                    Locator.Execute(null, new List<WorkflowDocument>() { wfd }, 0, progress, cts.Token, false, ".*", null, false);
                    OcrResultHandler.StoreOcrResults(wfd);

                    LocalDbData finaldbdata = (Locator as DatabaseLocator).Results?.FirstOrDefault();

                    DataRow row = dt.NewRow();
                    row[0] = doc.Name;

                    // IsMatching starts false; ProcessResultsFile sets it to true when a row is
                    // compared with the results file.
                    row[dt.Columns.Count - 4] = false;
                    if (finaldbdata != null)
                    {
                        row[1] = finaldbdata.Confidence;
                        for (int i = 0; i < finaldbdata.Fields.Count; i++)
                        {
                            // This grid shows each found field's Key, while UpdateResultsGrid
                            // shows ResultValue.
                            row[i + 2] = finaldbdata.Fields[i].Key;
                        }
                        // IsFound holds one flag per field joined by ";", e.g. "1;0;1" when the
                        // second of three fields was not found.
                        row[dt.Columns.Count - 3] = string.Join(";", finaldbdata.Fields.Select(p => p.IsFound ? "1" : "0"));
                    }
                    else
                    {
                        // A document without a result still gets a "0" for every field, so the
                        // flag string always has as many entries as there are fields.
                        row[dt.Columns.Count - 3] = string.Join(";", (Locator as DatabaseLocator).Fields.Select(p => "0"));
                    }

                    row[dt.Columns.Count - 5] = System.IO.Path.GetDirectoryName(doc.FullName);

                    // IndexOrg is the zero-based position of the document in the run. A clone of
                    // its result, or null, is added to savedResults for every document, so that
                    // list stays aligned with IndexOrg.
                    row[dt.Columns.Count - 1] = proc - 1;
                    dt.Rows.Add(row);

                    savedResults.Add(ObjectCopier.Clone(finaldbdata));
                }

                (Locator as DatabaseLocator).Results = savedResults;

                // Local databases are unloaded once the whole batch has finished.
                DatabasesCollection.LocalDatabases.ForEach(p => (p as LocalDatabase)?.UnloadDatabase());

                DataList = dt.DefaultView;
            }
            else
            {
                DataList = null;
            }

            return null;
        }

        /// <summary>
        /// Single-run layout: Confidence(0), one column per field from index 1, then
        /// IsFound(Count-2) and IndexOrg(Count-1). At most the first 100 results are shown, and
        /// IndexOrg keeps each row's index into DatabaseLocator.Results.
        /// </summary>
        public void UpdateResultsGrid()
        {
            if (DatabaseLocator.Fields?.Any() == true)
            {

                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("Confidence"));
                DatabaseLocator.Fields.ForEach(p => dt.Columns.Add(new DataColumn(p.Name)));
                dt.Columns.Add(new DataColumn("IsFound"));
                dt.Columns.Add(new DataColumn("IndexOrg"));
                if (DatabaseLocator.Results != null)
                {
                    for (int i = 0; i < Math.Min(100, DatabaseLocator.Results.Count); i++)
                    {
                        DataRow row = dt.NewRow();
                        row[0] = DatabaseLocator.Results[i].Confidence;
                        row[dt.Columns.Count - 2] = string.Join(";", DatabaseLocator.Results[i].Fields.Select(p => p.IsFound ? "1" : "0"));
                        row[dt.Columns.Count - 1] = i;
                        for (int j = 0; j < DatabaseLocator.Results[i].Fields.Count; j++)
                        {
                            row[j + 1] = DatabaseLocator.Results[i].Fields[j].ResultValue;
                        }

                        dt.Rows.Add(row);
                    }
                }

                DataList = dt.DefaultView;
            }
            else
            {
                DataList = null;
            }
        }

        /// <summary>
        /// In the multi-document layout, column Count-4 is IsMatching, so this clears the flag that
        /// ProcessResultsFile sets on every compared row.
        /// </summary>
        private void ShowFieldsFound()
        {
            foreach (DataRow row in DataList.Table.Rows)
            {
                row[DataList.Table.Columns.Count - 4] = false;
            }
        }

        protected override void ProcessResultsFile()
        {
            try
            {
                int matchFile = 0;
                int notMatchFile = 0;

                // The first line of the file is the header. Each field name is looked up in it
                // case-insensitively, and indexFields[i] keeps the column index, or -1 if that
                // field has no column.
                string[] fields = File.ReadAllLines(ResultsFileName);
                int[] indexFields = new int[Fields.Count];
                string[] separators = new string[] { ";" };
                List<string> headerFields = fields[0].Split(';').ToList();
                for (int i = 0; i < Fields.Count; i++)
                {
                    int index = headerFields.FindIndex(p => p.Equals(Fields[i].Name, StringComparison.InvariantCultureIgnoreCase));
                   
                    indexFields[i] = index;
                }

                foreach (DataRow row in DataList.Table.Rows)
                {
                    // A row is paired with the first line whose first value equals the row's
                    // Filename, ignoring case. Rows with no matching line are counted in
                    // notMatchFile.
                    string line = fields.FirstOrDefault(p => p.Split(';')[0].Equals(row[0].ToString(), StringComparison.InvariantCultureIgnoreCase));
                    if(line != null)

                    {
                        string[]  values   = line.Split(';');
                        string strMatch = "";
                        for (int i = 0; i < indexFields.Length; i++)
                        {
                            // Each field gets one code: 0 if the expected value is absent or
                            // blank, -1 if it differs from the grid value, and 1 if it is equal.
                            // Example: expected "A", "" and "C" against found "A", "B" and "X"
                            // gives "1;0;-1".
                            if ((indexFields[i] == -1) || string.IsNullOrWhiteSpace(values[indexFields[i]]))
                            {
                                strMatch += i == 0 ? "0" : ";0";
                            }
                            else if (!values[indexFields[i]]
                                .Equals(row[i + 2].ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                strMatch += i == 0 ? "-1" : ";-1";
                            }
                            else
                            {
                                strMatch += i == 0 ? "1" : ";1";
                            }
                        }

                        // The codes replace the IsFoundMatch column. A file counts as matching
                        // when no field has the code -1, so blank expectations do not count
                        // against it.
                        row[DataList.Table.Columns.Count - 4] = true;
                        row[DataList.Table.Columns.Count - 2] = strMatch;
                        if (!strMatch.Contains("-1"))
                            matchFile++;
                    }
                    else
                    {
                        notMatchFile++;
                    }
                }

                // The summary shows the total number of rows, the fully matching ones, the ones
                // with at least one mismatch (total minus matching minus unpaired) and the ones
                // without a line in the file.
                MessageHandler.SendPopupMessage(Properties.Resources.Message_LocatorResults_Title,
                    fields != null
                        ? string.Format(Properties.Resources.Message_LocatorResults, DataList.Table.Rows.Count,
                            matchFile, (DataList.Table.Rows.Count - matchFile - notMatchFile), notMatchFile)
                        : null);
            }
            catch (Exception ex)
            {
                // Any failure while reading the file or comparing values ends here and is shown as
                // a single error popup.
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
            }
        }
    }
}
