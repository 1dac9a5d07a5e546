/*
 * Backs an editing view for an NLP locator: its properties read and write straight through to the
 * NlpLocator settings object and raise change notifications so bound controls follow. The
 * constructor sets up a profile selector for OCR settings, and the browse command writes a chosen
 * folder back into the settings. ProcessTestFile runs the locator on one test file: it loads or
 * creates OCR results, validates, executes, stores the OCR results, then flattens each enabled
 * field's results into a single DataTable row for DataList and into Results. ProcessLocatorMulti
 * repeats the load, execute and store steps for every selected test document. Both rely on the cts
 * token source and progWindow inherited from the base class.
 */
using CECommon;
using CECommon.Structures;
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
	public sealed class NlpLocatorViewModel : BaseFormatLocatorViewModel
	{
		private DataView dataList;
		private ProfileStringSelectViewModel recognitionSettingsVm;
		private RadObservableCollection<LocatorNlpFieldViewModel> fields;
		private LocatorNlpFieldViewModel selectedField;
		private RadObservableCollection<CEDataRow> dataRows;
		private DelegateCommand browserFolderCommand;

		public NlpLocatorViewModel(VeltaRio.Settings.ExtractionTypes.BaseLocator locator) : base(locator)
		{
			// The locator must be an NlpLocator: otherwise the `as` cast yields null and reading
			// OcrSettings throws. The selector starts on the locator's current OCR settings
			// profile.
			this.RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrSettingsProfiles, (Locator as VeltaRio.Settings.ExtractionTypes.NlpLocator).OcrSettings, typeof(OcrSettingsViewModel), this.Locator, this);
		}

		/// <summary>
		/// Returns null when the locator is some other locator type, so every property below that
		/// reads Settings needs an NlpLocator.
		/// </summary>
		public VeltaRio.Settings.ExtractionTypes.NlpLocator Settings { get { return this.Locator as VeltaRio.Settings.ExtractionTypes.NlpLocator; } }

		public LocatorOcrTypes LocatorOcrType
		{
			get => this.Settings.LocatorOcrType;
			set
			{
				if (this.Settings.LocatorOcrType != value)
				{
					this.Settings.LocatorOcrType = value;
					this.OnPropertyChanged(nameof(this.LocatorOcrType));
					// ShowRecogSettings is derived from this value, so its binding must be told to
					// refresh as well.
					this.OnPropertyChanged(nameof(this.ShowRecogSettings));
				}
			}
		}
		public List<List<CECommon.Interfaces.IAlternative>> Results { get; set; }
		/// <summary>
		/// False only for ExistingDocument; every other OCR type shows the recognition settings.
		/// </summary>
		public override bool ShowRecogSettings { get => this.LocatorOcrType != LocatorOcrTypes.ExistingDocument; }
		public string ModelFolder { get => this.Settings.ModelFolder; set { this.Settings.ModelFolder = value; OnPropertyChanged(nameof(ModelFolder)); } }
		public System.Windows.Visibility PerformOcrVisibility { get => System.Windows.Visibility.Visible; }
		public DataView DataList { get => dataList; set { dataList = value; OnPropertyChanged("DataList"); } }
		public ProfileStringSelectViewModel RecognitionSettingsVm { get => recognitionSettingsVm; set { if (recognitionSettingsVm != value) { recognitionSettingsVm = value; OnPropertyChanged(nameof(RecognitionSettingsVm)); } } }
		public RadObservableCollection<LocatorNlpFieldViewModel> Fields
		{
			get
			{
				// The collection instance is created once and kept, so bindings keep one object
				// while its contents are rebuilt on every read.
				if (this.fields == null)
				{
					this.fields = new();
				}
				// Notifications are suspended so the clear and the re-adds reach bound controls as
				// one batch instead of one event per item.
				this.fields.SuspendNotifications();
				this.fields.Clear();

				foreach (var field in this.Settings.Fields)
				{
					// After the clear, a match can only be an entry added earlier in this loop,
					// that is, two settings fields whose names differ only in case. The earlier
					// view model is then dropped and the later field's one is appended, so names
					// stay unique ignoring case.
					LocatorNlpFieldViewModel foundField = this.fields.FirstOrDefault(p => p.Name.Equals(field.Name, StringComparison.OrdinalIgnoreCase));
					if (foundField != null)
					{
						this.fields.Remove(foundField);
						this.fields.Add(new(field, this.Settings.Fields, this));
					}
					else
					{
						this.fields.Add(new(field, this.Settings.Fields, this));
					}
				}

				this.fields.ResumeNotifications();
				return this.fields;
			}
		}
		public LocatorNlpFieldViewModel SelectedField { get => selectedField; set { if (selectedField != value) { selectedField = value; OnPropertyChanged(nameof(SelectedField)); } } }
		public RadObservableCollection<CEDataRow> DataRows
		{
			get
			{
				if (this.dataRows == null)
				{
					this.dataRows = new();
				}
				return this.dataRows;
			}
		}
		public DelegateCommand BrowseFolderCommand
		{
			get
			{
				if (this.browserFolderCommand == null)
				{
					// Created lazily on first read; the command can always execute.
					this.browserFolderCommand = new DelegateCommand(p => { this.BrowseFolder(); }, p => true);
				}
				return this.browserFolderCommand;
			}
		}

		private void BrowseResultsFile()
		{
			BrowseHandler bh = new BrowseHandler();
			bh.DefaultExtension = ".csv";
			bh.DefaultFilter = "Csv Files (.csv)|*.csv";
            // The dialog starts in the current file's folder only when that folder still exists on
            // disk.
            if (!string.IsNullOrWhiteSpace(this.ResultsFileName) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(this.ResultsFileName)))
            {
				bh.InitialDirectory = System.IO.Path.GetDirectoryName(this.ResultsFileName);
			}
			if (bh.OpenFileDialog())
			{
				// The file name changes only when the dialog reports a selection; cancelling keeps
				// the old value.
				this.ResultsFileName = bh.SelectedLocation;
			}
		}

		private void BrowseFolder()
		{
			BrowseHandler bh = new BrowseHandler();

			// The dialog opens at the current model folder only when it exists; a cancelled dialog
			// leaves ModelFolder unchanged.
			if (!string.IsNullOrWhiteSpace(this.ModelFolder) && System.IO.Directory.Exists(this.ModelFolder))
			{
				bh.InitialDirectory = this.ModelFolder;
			}
			if (bh.FolderBrowserDialog())
			{
				this.ModelFolder = bh.SelectedLocation;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The base class is disposed before the recognition settings selector, and only on
				// an explicit dispose.
				base.Dispose(true);
				if (this.RecognitionSettingsVm != null)
				{
					this.RecognitionSettingsVm.Dispose();
				}
			}
		}

		protected override async void ProcessTestFile()
		{
            using (cts = new CancellationTokenSource())
            {
                try
                {
                    // Each progress message from the locator is forwarded to SendMessage.
                    ConsoleProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(data => {  this.SendMessage(data); });

                    // always try to load the OCR data required for this test script 
                    List<OcrResult> ocrResult = OcrResultHandler.LoadOcrResults(this.TestFileName, this.UseExistingRecogFiles);

                    // The stopwatch starts after OCR loading, so the reported time covers
                    // validation, execution and closing the progress window.
                    Stopwatch sw = new Stopwatch();
                    WorkflowDocument doc = new WorkflowDocument(System.IO.Path.GetFileName(this.TestFileName), this.TestFileName);
                    doc.Media[0].OcrResults = ocrResult;
                    sw.Start();
                    this.InitializeProgressWindow(true, "Executing locator ...");
                    List<CECommon.Interfaces.ValidateResult> validateResults = this.Locator.Validate();
                    // All validation errors are joined, one per line, into a single exception; the
                    // general catch below shows them in an error popup and Execute is never
                    // reached.
                    if (validateResults.Any())
                    {
                        throw new Exception(string.Join(Environment.NewLine, validateResults.Select(p => p.ErrString)));
                    }
                    this.Locator.Execute(null, new List<WorkflowDocument>() { doc }, 0, progress, cts.Token, false, ".*");
                    // The progress window is closed through its own dispatcher, the thread that
                    // owns it.
                    this.progWindow.Dispatcher.Invoke(this.progWindow.Close);
                    sw.Stop();
                    // store the recognition results for future use
                    OcrResultHandler.StoreOcrResults(doc);

                    this.Results = new List<List<CECommon.Interfaces.IAlternative>>();
					// Only enabled fields give a column and results; with none, DataList is set to
					// null and Results stays empty.
					List<CECommon.Interfaces.INlpLocatorField> fields = this.Settings.Fields.Where(p => p.IsEnabled).ToList();
					if (fields.Any())
                    {
						DataTable dt = new();
                        fields.ForEach(p => dt.Columns.Add(new DataColumn(p.Name)));
                        DataRow row = dt.NewRow();
                        row[0] = System.IO.Path.GetFileName(this.TestFileName);
						this.Results.Add(new List<CECommon.Interfaces.IAlternative>());
                        // Column i holds field i's result values joined by "; ". For enabled
                        // fields A with values x and y and B with z, the row reads "x; y" and "z".
                        for (int i = 0; i < fields.Count; i++)
                        {
                            row[i] = string.Join("; ", fields[i].Results.Select(p => p.Value));
                            if (fields[i].Results.Any())
                            {
                                // Each alternative is tagged with its field name, so the flattened
                                // list below still tells which field it came from.
                                fields[i].Results.ForEach(p => p.DescriptionValue = fields[i].Name);
                                this.Results.Last().AddRange(fields[i].Results);
                            }
						}

                        dt.Rows.Add(row);

						// The test file path is appended after every field's alternatives, so the
						// last entry of the inner list names the document. For the example above,
						// Results holds one list of x, y, z, then the path.
						this.Results.Last().Add(new CECommon.Structures.Alternative() { Value = this.TestFileName });

						this.DataList = dt.DefaultView;
                    }
                    else
                    {
                        this.DataList = null;
					}

					// Elapsed milliseconds are turned into seconds, for example 2500 ms shows as
					// 2.5.
					CECommonUI.MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title,
                        string.Format(Properties.Resources.Message_TestCompleted, (float)sw.ElapsedMilliseconds / 1000));
                }
                catch (AggregateException aex)
                {
                    // The null check covers failures that happen before any progress window
                    // exists, such as an error while loading OCR results.
                    this.progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                    // Any cancelled inner exception makes the whole failure count as a
                    // cancellation; otherwise only the first inner exception's message is shown.
                    if (aex.InnerExceptions.Any(p => p is OperationCanceledException))
                    {
                        MessageHandler.SendMessage("Task cancelled");
                    }
                    else
                    {
                        MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, aex.InnerException.Message);
                    }
                }
                catch (OperationCanceledException)
                {
                    this.progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                    MessageHandler.SendMessage("Task cancelled");
                }
                catch (Exception ex)
                {
                    this.progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
                }
                finally
                {
                    // Runs on success, cancellation and error alike, so the view always leaves its
                    // busy state.
                    this.IsBusy = false;
                }
            }
        }

        protected override string ProcessLocatorMulti(IProgress<ProgressMessage> progress)
        {
            this.Results?.Clear();
			// Only documents ticked in the shared test document list are processed.
			IEnumerable<TestDocument> docs = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected);
            int i = 0;
            int total = docs.Count();
            foreach (TestDocument doc in docs)
            {
                i++;
                // The counter is 1-based, so the third of five documents reports progress 3 of 5.
                this.progWindow.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument, i, total, doc.Name), i, total);

                List<OcrResult> ocrResult = OcrResultHandler.LoadOcrResults(doc.FullName, this.UseExistingRecogFiles);
                WorkflowDocument cekDoc = new WorkflowDocument(System.IO.Path.GetFileName(doc.FullName), doc.FullName);
                cekDoc.Media[0].OcrResults = ocrResult;
                // The token comes from the inherited cts field; each document is executed
                // separately with its own OCR results on its first media entry.
                this.Locator.Execute(null, new List<WorkflowDocument>() { cekDoc }, 0, progress, this.cts.Token, false, ".*");
                // store the recognition results for future use
                OcrResultHandler.StoreOcrResults(cekDoc);
            }

            // No summary text is produced; callers always receive null.
            return null;
        }

        private void OnProgress(ProgressMessage data)
        {
            // Passes a progress message on to SendMessage, the same target as the progress
            // callback in ProcessTestFile.
            SendMessage(data);
        }
    }
}
