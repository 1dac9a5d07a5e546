/*
 * Wraps an invoice locator as a bindable view model for a WPF settings and test screen. Most
 * properties read straight from the wrapped locator, write back to it and raise OnPropertyChanged.
 * The selectors pair a cached list with a placeholder at index 0, and the placeholder maps to a
 * null setting on the locator. The constructor makes sure a per-locator training database exists
 * under the project's Training folder, seeded from a sample file beside the assembly, and two
 * commands reset or open that file. The test methods run the locator on one file or on the
 * selected documents, wrap the results as rows, and can compare those rows with a
 * semicolon-separated results file.
 */
namespace SolveRia
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using CECommon;
    using CECommon.Interfaces;
    using CECommon.Structures;
    using VeltaRio;
    using VeltaRio.Settings;
    using VeltaRio.Settings.ExtractionTypes;
    using CEActValidation.Settings;
    using CEActValidation.Settings.FieldFormatters;
    using CECommonUI;
    using SolveRia.Properties;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    public class InvoiceLocatorViewModel : BaseLocatorViewModel
    {
        /// <summary>
        /// Reused across reads of Fields, which clears it and fills it again from the locator on
        /// every get.
        /// </summary>
        private RadObservableCollection<LocatorInvoiceFieldViewModel> fields;
        private LocatorInvoiceFieldViewModel selectedField;
        /// <summary>
        /// Built once on first access and kept for the life of the view model, so locators added to
        /// the collection later do not show in this list.
        /// </summary>
        private List<BaseLocator> locatorsTemplateList;
        private List<BaseLocator> locatorsWithDefaultList;
        /// <summary>
        /// Created lazily by Results; the test methods clear it and fill it again on each run.
        /// </summary>
        private RadObservableCollection<LocatorInvoiceResultViewModel> results;
        private List<FieldFormatterBase> amountFormattersList;

        /// <summary>
        /// Ensures the locator's training database exists before the screen is used, so EditDb and
        /// ClearDb find the Training folder in place. If the sample file beside the assembly is
        /// missing, File.Copy throws and construction fails.
        /// </summary>
        public InvoiceLocatorViewModel(BaseLocator locator)
            : base(locator)
        {
            //If database file doesn't exist, then create and use sample one
            string db = $@"{Path.Combine(Global.LoadedProjectFolder, "Training", locator.Id.ToString() + ".mdb")}";
            if (!File.Exists(db))
            {
                // CreateDirectory does nothing when the folder already exists, so a missing
                // database in an existing folder is still seeded.
                Directory.CreateDirectory(Path.Combine(Global.LoadedProjectFolder, "Training"));
                File.Copy(Path.Combine(GetAssemblyDirectory(), "Training", "Training.mdb"), db);
            }
        }

        public InvoiceLocator InvoiceLocator
        {
            get { return Locator as InvoiceLocator; }
        }

        public string LocatorId
        {
            get { return Locator.Id.ToString() + ".mdb"; }
        }

        /// <summary>
        /// Changing the type also raises AdvancedModeVisibility, because that property is derived
        /// from this one and the view would otherwise keep the old visibility.
        /// </summary>
        public InvoiceLocatorTypes InvoiceLocatorType
        {
            get { return InvoiceLocator.InvoiceLocatorType; }
            set
            {
                this.InvoiceLocator.InvoiceLocatorType = value;
                OnPropertyChanged(nameof(InvoiceLocatorType));
                OnPropertyChanged(nameof(AdvancedModeVisibility));
            }
        }

        public Visibility AdvancedModeVisibility => InvoiceLocatorType == InvoiceLocatorTypes.Advanced ? Visibility.Visible : Visibility.Collapsed;

        public IEnumerable<KeyValuePair<string, string>> InvoiceLocatorTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<InvoiceLocatorTypes>(); }
        }

        /// <summary>
        /// This setter and the margin, counter and tolerance setters below always write and notify,
        /// even when the value is unchanged.
        /// </summary>
        public bool TrainingActivated
        {
            get { return InvoiceLocator.TrainingActivated; }
            set
            {
                this.InvoiceLocator.TrainingActivated = value;
                OnPropertyChanged(nameof(TrainingActivated));
            }
        }

        public int MarginX
        {
            get { return InvoiceLocator.MarginX; }
            set
            {
                this.InvoiceLocator.MarginX = value;
                OnPropertyChanged(nameof(MarginX));
            }
        }

        public int MarginY
        {
            get { return InvoiceLocator.MarginY; }
            set
            {
                this.InvoiceLocator.MarginY = value;
                OnPropertyChanged(nameof(MarginY));
            }
        }

        public int MinChangedCounter
        {
            get { return InvoiceLocator.MinChangedCounter; }
            set
            {
                this.InvoiceLocator.MinChangedCounter = value;
                OnPropertyChanged(nameof(MinChangedCounter));
            }
        }

        public decimal Tolerance
        {
            get { return InvoiceLocator.Tolerance; }
            set
            {
                this.InvoiceLocator.Tolerance = value;
                OnPropertyChanged(nameof(Tolerance));
            }
        }

        /// <summary>
        /// Each get rebuilds the whole collection from InvoiceLocator.Fields with new view model
        /// instances, so items read earlier are no longer in it. Notifications are suspended while
        /// rebuilding, so bound views get one change when it resumes instead of one per item.
        /// </summary>
        public RadObservableCollection<LocatorInvoiceFieldViewModel> Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = new RadObservableCollection<LocatorInvoiceFieldViewModel>();
                }

                fields.SuspendNotifications();
                fields.Clear();
                foreach (IInvoiceLocatorField field in InvoiceLocator.Fields)
                {
                    // The collection was just cleared, so a match is found only when the locator
                    // has two fields whose names differ only in case. For "Total" followed by
                    // "TOTAL", the first view model is removed and only the one for "TOTAL" stays,
                    // at the end.
                    LocatorInvoiceFieldViewModel viewModel = fields.FirstOrDefault(p => p.Name.ToLower().Equals(field.Name.ToLower()));
                    if (viewModel != null)
                    {
                        fields.Remove(viewModel);
                        fields.Add(new LocatorInvoiceFieldViewModel(field, InvoiceLocator.Fields, this));
                    }
                    else
                    {
                        fields.Add(new LocatorInvoiceFieldViewModel(field, InvoiceLocator.Fields, this));
                    }
                }

                fields.ResumeNotifications();

                return fields;
            }
        }

        public LocatorInvoiceFieldViewModel SelectedField
        {
            get { return this.selectedField; }
            set
            {
                if (this.selectedField != value)
                {
                    this.selectedField = value;
                    this.OnPropertyChanged(nameof(this.SelectedField));
                }
            }
        }

        public string TemplateField
        {
            get { return InvoiceLocator.FieldTemplateId; }
            set
            {
                if (InvoiceLocator.FieldTemplateId != value)
                {
                    InvoiceLocator.FieldTemplateId = value;
                    this.OnPropertyChanged(nameof(this.TemplateField));
                }
            }
        }

        /// <summary>
        /// When the locator has no template locator, the getter returns the placeholder at index 0
        /// of LocatorsTemplateList, so the combo box shows that entry instead of an empty choice.
        /// </summary>
        public ILocator SelectedLocatorTemplate
        {
            get
            {
                if (InvoiceLocator.LocatorTemplate == null) { return LocatorsTemplateList.First(); }

                return InvoiceLocator.LocatorTemplate;
            }
            set
            {
                if (InvoiceLocator.LocatorTemplate != value)
                {
                    // Any name that begins with "<" is taken as the placeholder and stored as
                    // null. The value is dereferenced, so a null value throws when it differs from
                    // the stored locator.
                    if (value.Name.StartsWith("<"))
                    {
                        InvoiceLocator.LocatorTemplate = null;
                    }
                    else
                    {
                        InvoiceLocator.LocatorTemplate = value;
                    }

                    OnPropertyChanged(nameof(SelectedLocatorTemplate));
                }
            }
        }

        public ILocator SelectedLocatorAmounts
        {
            get { return InvoiceLocator.LocatorAmounts; }
            set
            {
                if (InvoiceLocator.LocatorAmounts != value)
                {
                    InvoiceLocator.LocatorAmounts = value;
                    OnPropertyChanged(nameof(SelectedLocatorAmounts));
                }
            }
        }

        public ILocator SelectedLocatorTotalAmount
        {
            get { return InvoiceLocator.LocatorTotalAmount; }
            set
            {
                if (InvoiceLocator.LocatorTotalAmount != value)
                {
                    InvoiceLocator.LocatorTotalAmount = value;
                    OnPropertyChanged(nameof(SelectedLocatorTotalAmount));
                }
            }
        }

        public ILocator SelectedLocatorInvoiceNumber
        {
            get { return InvoiceLocator.LocatorInvoiceNumber; }
            set
            {
                if (InvoiceLocator.LocatorInvoiceNumber != value)
                {
                    InvoiceLocator.LocatorInvoiceNumber = value;
                    OnPropertyChanged(nameof(SelectedLocatorInvoiceNumber));
                }
            }
        }

        public ILocator SelectedLocatorInvoiceDate
        {
            get { return InvoiceLocator.LocatorInvoiceDate; }
            set
            {
                if (InvoiceLocator.LocatorInvoiceDate != value)
                {
                    InvoiceLocator.LocatorInvoiceDate = value;
                    OnPropertyChanged(nameof(SelectedLocatorInvoiceDate));
                }
            }
        }

        public ILocator SelectedLocatorTaxRates
        {
            get { return InvoiceLocator.LocatorTaxRates; }
            set
            {
                if (InvoiceLocator.LocatorTaxRates != value)
                {
                    InvoiceLocator.LocatorTaxRates = value;
                    OnPropertyChanged(nameof(SelectedLocatorTaxRates));
                }
            }
        }

        public ILocator SelectedLocatorCreditNote
        {
            get { return InvoiceLocator.LocatorCreditNote; }
            set
            {
                if (InvoiceLocator.LocatorCreditNote != value)
                {
                    InvoiceLocator.LocatorCreditNote = value;
                    OnPropertyChanged(nameof(SelectedLocatorCreditNote));
                }
            }
        }

        public ILocator SelectedLocatorCurrency
        {
            get { return InvoiceLocator.LocatorCurrency; }
            set
            {
                if (InvoiceLocator.LocatorCurrency != value)
                {
                    InvoiceLocator.LocatorCurrency = value;
                    OnPropertyChanged(nameof(SelectedLocatorCurrency));
                }
            }
        }

        public ILocator SelectedLocatorCountry
        {
            get
            {
                // Returns the "<Use extraction field>" entry from LocatorsWithDefaultList when no
                // country locator is set.
                if (InvoiceLocator.LocatorCountry == null) { return LocatorsWithDefaultList.First(); }

                return InvoiceLocator.LocatorCountry;
            }
            set
            {
                if (InvoiceLocator.LocatorCountry != value)
                {
                    // The placeholder names begin with "<" and are stored as null. Any other
                    // choice is kept as the locator.
                    if (value.Name.StartsWith("<"))
                    {
                        InvoiceLocator.LocatorCountry = null;
                    }
                    else
                    {
                        InvoiceLocator.LocatorCountry = value;
                    }

                    OnPropertyChanged(nameof(SelectedLocatorCountry));
                }
            }
        }

        /// <summary>
        /// Used together with SelectedLocatorCountry; the property name suggests it supplies the
        /// field when the placeholder is chosen there.
        /// </summary>
        public string CountryField
        {
            get { return InvoiceLocator.FieldCountry; }
            set
            {
                if (InvoiceLocator.FieldCountry != value)
                {
                    InvoiceLocator.FieldCountry = value;
                    this.OnPropertyChanged(nameof(this.CountryField));
                }
            }
        }

        public LocalDatabase SelectedTaxRatesDatabase
        {
            get { return InvoiceLocator.TaxRatesDatabase; }
            set
            {
                if (InvoiceLocator.TaxRatesDatabase != value)
                {
                    InvoiceLocator.TaxRatesDatabase = value;
                    OnPropertyChanged(nameof(SelectedTaxRatesDatabase));
                }
            }
        }

        public string IndicatorInvoice
        {
            get { return InvoiceLocator.IndicatorInvoice; }
            set
            {
                if (InvoiceLocator.IndicatorInvoice != value)
                {
                    InvoiceLocator.IndicatorInvoice = value;
                    this.OnPropertyChanged(nameof(this.IndicatorInvoice));
                }
            }
        }

        public string IndicatorCreditNote
        {
            get { return InvoiceLocator.IndicatorCreditNote; }
            set
            {
                if (InvoiceLocator.IndicatorCreditNote != value)
                {
                    InvoiceLocator.IndicatorCreditNote = value;
                    this.OnPropertyChanged(nameof(this.IndicatorCreditNote));
                }
            }
        }

        public string CurrencyDefault
        {
            get { return InvoiceLocator.CurrencyDefault; }
            set
            {
                if (InvoiceLocator.CurrencyDefault != value)
                {
                    InvoiceLocator.CurrencyDefault = value;
                    this.OnPropertyChanged(nameof(this.CurrencyDefault));
                }
            }
        }

        public List<BaseLocator> LocatorsTemplateList
        {
            get
            {
                if (locatorsTemplateList == null)
                {
                    // Union drops duplicates that appear in both collections. Sorting by name
                    // happens before the placeholder is inserted, so the placeholder always stays
                    // first whatever its name sorts to.
                    locatorsTemplateList = LocatorsCollection.FormatLocators.Union(LocatorsCollection.ComboLocators).OrderBy(p => p.Name).ToList();
                    locatorsTemplateList.Insert(0, new FormatLocator()
                    {
                        Name = "<Use extraction field as template ID>"
                    });
                }

                return locatorsTemplateList;
            }
        }

        public List<BaseLocator> LocatorsWithDefaultList
        {
            get
            {
                // Same list as LocatorsTemplateList but cached separately with its own placeholder
                // text, so the two selectors never share placeholder instances.
                if (locatorsWithDefaultList == null)
                {
                    locatorsWithDefaultList = LocatorsCollection.FormatLocators.Union(LocatorsCollection.ComboLocators).OrderBy(p => p.Name).ToList();
                    locatorsWithDefaultList.Insert(0, new FormatLocator()
                    {
                        Name = "<Use extraction field>"
                    });
                }

                return locatorsWithDefaultList;
            }
        }

        /// <summary>
        /// Unlike the two cached lists, this one has no placeholder and is rebuilt on every read.
        /// </summary>
        public List<BaseLocator> LocatorsList
        {
            get
            {
                return LocatorsCollection.FormatLocators.Union(LocatorsCollection.ComboLocators).OrderBy(p => p.Name).ToList();
            }
        }

        public List<BaseDataset> DatabasesList
        {
            get
            {
                return DatabasesCollection.LocalDatabases.OrderBy(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// Lazily created and kept, so views bound to it see the updates the test methods make.
        /// </summary>
        public RadObservableCollection<LocatorInvoiceResultViewModel> Results
        {
            get
            {
                if (results == null)
                {
                    results = new RadObservableCollection<LocatorInvoiceResultViewModel>();
                }

                return results;
            }
        }

        public FieldFormatterBase SelectedAmountFormatter
        {
            get
            {
                // A null formatter on the locator is shown as the "<Default>" placeholder. A
                // stored formatter that is not a FieldFormatterAmount comes back as null from the
                // as cast.
                if (InvoiceLocator.Formatter == null) { return AmountFormattersList.First(); }

                return InvoiceLocator.Formatter as FieldFormatterAmount;
            }
            set
            {
                if (InvoiceLocator.Formatter != value)
                {
                    // Only an exact, case-sensitive "<Default>" name clears the formatter. Any
                    // other value goes through an as cast, so a formatter of another type is
                    // stored as null too.
                    if (value.Name.Equals("<Default>"))
                    {
                        InvoiceLocator.Formatter = null;
                    }
                    else
                    {
                        InvoiceLocator.Formatter = value as FieldFormatterAmount;
                    }

                    OnPropertyChanged(nameof(SelectedAmountFormatter));
                }
            }
        }

        public List<FieldFormatterBase> AmountFormattersList
        {
            get
            {
                if (amountFormattersList == null)
                {
                    // The placeholder is inserted after copying the collection, so the formatter
                    // collection itself is not changed.
                    amountFormattersList = FieldFormattersCollection.AmountFieldFormatters.ToList();
                    amountFormattersList.Insert(0, new FieldFormatterAmount() { Name = "<Default>" });
                }

                return amountFormattersList;
            }
        }

        /// <summary>
        /// The auto-train flags below write and notify on every set with no change check, and the
        /// view model adds no logic of its own to them.
        /// </summary>
        public bool AutoTrainTotal
        {
            get { return InvoiceLocator.AutoTrainTotal; }
            set
            {
                InvoiceLocator.AutoTrainTotal = value;
                OnPropertyChanged(nameof(AutoTrainTotal));
            }
        }

        public bool AutoTrainSubTotal
        {
            get { return InvoiceLocator.AutoTrainSubTotal; }
            set
            {
                InvoiceLocator.AutoTrainSubTotal = value;
                OnPropertyChanged(nameof(AutoTrainSubTotal));
            }
        }

        public bool AutoTrainTaxTotal
        {
            get { return InvoiceLocator.AutoTrainTaxTotal; }
            set
            {
                InvoiceLocator.AutoTrainTaxTotal = value;
                OnPropertyChanged(nameof(AutoTrainTaxTotal));
            }
        }

        public bool AutoTrainCurrency
        {
            get { return InvoiceLocator.AutoTrainCurrency; }
            set
            {
                InvoiceLocator.AutoTrainCurrency = value;
                OnPropertyChanged(nameof(AutoTrainCurrency));
            }
        }

        public bool AutoTrainNetAmounts
        {
            get { return InvoiceLocator.AutoTrainNetAmounts; }
            set
            {
                InvoiceLocator.AutoTrainNetAmounts = value;
                OnPropertyChanged(nameof(AutoTrainNetAmounts));
            }
        }

        public bool AutoTrainTaxAmounts
        {
            get { return InvoiceLocator.AutoTrainTaxAmounts; }
            set
            {
                InvoiceLocator.AutoTrainTaxAmounts = value;
                OnPropertyChanged(nameof(AutoTrainTaxAmounts));
            }
        }

        public bool AutoTrainInvoiceDate
        {
            get { return InvoiceLocator.AutoTrainInvoiceDate; }
            set
            {
                InvoiceLocator.AutoTrainInvoiceDate = value;
                OnPropertyChanged(nameof(AutoTrainInvoiceDate));
            }
        }

        public bool AutoTrainInvoiceNumber
        {
            get { return InvoiceLocator.AutoTrainInvoiceNumber; }
            set
            {
                InvoiceLocator.AutoTrainInvoiceNumber = value;
                OnPropertyChanged(nameof(AutoTrainInvoiceNumber));
            }
        }

        private DelegateCommand clearDbCommand;
        public DelegateCommand ClearDbCommand
        {
            get
            {
                if (clearDbCommand == null)
                {
                    // The can-execute delegate always returns true, so the button stays enabled
                    // and ClearDb reports a missing sample file itself.
                    clearDbCommand = new DelegateCommand((p) => { ClearDb(); }, (p) => { return true; });
                }


                return clearDbCommand;
            }
        }

        private DelegateCommand editDbCommand;
        public DelegateCommand EditDbCommand
        {
            get
            {
                if (editDbCommand == null)
                {
                    editDbCommand = new DelegateCommand((p) => { EditDb(); }, (p) => { return true; });
                }


                return editDbCommand;
            }
        }

        /// <summary>
        /// Relies on the Training folder created by the constructor; File.Copy to a missing folder
        /// throws.
        /// </summary>
        private void ClearDb()
        {
            // The shipped sample database is copied over the locator's database again, so the
            // training it holds is cleared.
            string sample = Path.Combine(GetAssemblyDirectory(), "Training", "Training.mdb");
            if (File.Exists(sample))
            {
                // The overwrite flag is true, so an existing training database is replaced instead
                // of making the copy fail. When the sample is missing the popup is shown and the
                // current database is left as it is.
                File.Copy(sample, Path.Combine(Global.LoadedProjectFolder, "Training", Locator.Id.ToString() + ".mdb"), true);
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_TrainingDatabase_Title, Resources.Message_Error_TrainingDatabaseNotFound);
            }
        }

        /// <summary>
        /// Opens the locator's training database with the program the shell associates with the
        /// file; a missing file gives the same popup as ClearDb.
        /// </summary>
        private void EditDb()
        {
            string dataSource = Path.Combine(Global.LoadedProjectFolder, "Training", Locator.Id.ToString() + ".mdb");
            if (!string.IsNullOrWhiteSpace(dataSource) && File.Exists(dataSource))
            {
                // UseShellExecute must be true for Process.Start to open a data file through its
                // associated program instead of trying to run it.
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = dataSource,
                    UseShellExecute = true
                };
                Process.Start(startInfo);
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_TrainingDatabase_Title, Resources.Message_Error_TrainingDatabaseNotFound);
            }
        }

        /// <summary>
        /// Builds the folder of the running assembly. Going through UriBuilder and
        /// UnescapeDataString turns escapes such as %20 back into characters, so paths with spaces
        /// resolve to the real folder.
        /// </summary>
        public string GetAssemblyDirectory()
        {
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }


        /// <summary>
        /// Runs the locator on the single test file and shows the results. A new cancellation
        /// source is made for each run and disposed in finally, and IsBusy is reset on every path,
        /// including validation failure and cancellation.
        /// </summary>
        protected override void ProcessTestFile()
        {
            cts = new CancellationTokenSource();
            try
            {
                // Progress reports from the locator are forwarded to SendMessage.
                IProgress<ProgressMessage> progress = new ConsoleProgress<ProgressMessage>(data => SendMessage(data));
                List<OcrResult> ocrResult = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                WorkflowDocument wfd = new WorkflowDocument(Path.GetFileName(TestFileName), TestFileName);
                // OCR results are attached to the first medium only, which is where the locator
                // reads them.
                wfd.Media[0].OcrResults = ocrResult;
                // The stopwatch starts before the progress window opens and stops after it closes,
                // so the reported time includes validation, execution and window handling.
                sw.Start();
                InitializeProgressWindow(true, "Executing locator ...");

                List<ValidateResult> validateResult = Locator.Validate();
                // Validation errors are joined one per line into a single exception, which the
                // general catch below turns into a popup after closing the progress window, so
                // Execute never runs on a locator that fails validation.
                if (validateResult.Any())
                {
                    throw new Exception(string.Join(Environment.NewLine, validateResult.Select(p => p.ErrString)));
                }

                // Runs on the one document at index 0 with the run's cancellation token;
                // cancelling surfaces as one of the two cancellation catches below.
                Locator.Execute(null, new List<WorkflowDocument> { wfd }, 0, progress, cts.Token, false);
                // The window is closed through its Dispatcher so the call runs on the thread that
                // owns it.
                this.progWindow.Dispatcher.Invoke(this.progWindow.Close);
                sw.Stop();

                // Stores the OCR results after execution, presumably for reuse when
                // UseExistingRecogFiles is set.
                OcrResultHandler.StoreOcrResults(wfd);

                Results.Clear();

                // Every result from the locator is tagged with the file path and document before
                // being wrapped, so each row can find its source.
                InvoiceLocator.Results.ForEach(p => p.FileNameFull = TestFileName);
                InvoiceLocator.Results.ForEach(p => p.Document = wfd);
                InvoiceLocator.Results.ForEach(p => Results.Add(new LocatorInvoiceResultViewModel(p, this)));
                // The elapsed milliseconds are shown as seconds, so 2500 ms is reported as 2.5.
                MessageHandler.SendPopupMessage(Resources.Message_TestCompleted_Title, string.Format(Resources.Message_TestCompleted, sw.ElapsedMilliseconds / 1000f));
                return;
            }
            catch (AggregateException ex)
            {
                progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                // A cancelled task can arrive wrapped in an AggregateException; it is reported as
                // a cancellation, not an error. Otherwise only the first inner exception's message
                // is shown.
                if (ex.InnerExceptions.Any(p => p is OperationCanceledException))
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ex.InnerException.Message);
                }
                return;
            }
            catch (OperationCanceledException)
            {
                progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
                return;
            }
            catch (Exception ex)
            {
                progWindow?.Dispatcher.Invoke(this.progWindow.Close);
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ex.Message);
                return;
            }
            finally
            {
                cts.Dispose();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the locator on each selected test document in turn using the current cts token, and
        /// adds exactly one result row per document. Exceptions are not caught here, so they reach
        /// the caller and end the loop. It always returns null.
        /// </summary>
        protected override string ProcessLocatorMulti(IProgress<ProgressMessage> progress)
        {
            Results.Clear();

            // The query is lazy, so Count and the foreach each enumerate the documents and their
            // IsSelected flags separately.
            IEnumerable<TestDocument> documentList = TestDocumentsViewModel.Instance.Documents.Where(p => p.IsSelected == true);
            int cnt = 0;
            int tot = documentList.Count();

            foreach (TestDocument testDocument in documentList)
            {
                cnt++;
                // cnt is 1-based, so the third of ten documents reports 3 of 10.
                progWindow.UpdateProgress(String.Format(Resources.LocatorView_ProcessingDocument, cnt, tot, testDocument.Name), cnt, tot);
                List<OcrResult> ocrResult = OcrResultHandler.LoadOcrResults(testDocument.FullName, UseExistingRecogFiles);
                WorkflowDocument wfd = new WorkflowDocument(Path.GetFileName(testDocument.FullName), testDocument.FullName);
                wfd.Media[0].OcrResults = ocrResult;
                Locator.Execute(null, new List<WorkflowDocument> { wfd }, 0, progress, cts.Token, false);
                OcrResultHandler.StoreOcrResults(wfd);

                // Only the first locator result per document is kept in the grid.
                IInvoiceLocatorResult tempResult = InvoiceLocator.Results?.FirstOrDefault();

                if (tempResult != null)
                {
                    tempResult.FileNameFull = testDocument.FullName;
                    tempResult.Document = wfd;
                    Results.Add(new LocatorInvoiceResultViewModel(tempResult, this));
                }
                else
                {
                    // A document with no result still gets a row holding just its path and
                    // document, so the rows stay one to one with the selected documents.
                    Results.Add(new LocatorInvoiceResultViewModel(new InvoiceLocatorResult() { FileNameFull = testDocument.FullName, Document = wfd }, this));
                }
            }

            return null;
        }

        /// <summary>
        /// Compares the current rows with a semicolon-separated expected-results file. The first
        /// line holds column names, and each later line starts with a file name followed by one
        /// expected value per column. Any failure, such as an empty file or a row with more fields
        /// than the header, is caught and shown as a popup.
        /// </summary>
        protected override void ProcessResultsFile()
        {
            try
            {
                // Old expectations are cleared first, so rows missing from the file end up with
                // empty match lists.
                Results.ToList().ForEach(p => p.MatchList.Clear());

                string[] lines = File.ReadAllLines(ResultsFileName);
                string[] columns = lines[0].Split(';');
                for (int i = 1; i < lines.Count(); i++)
                {
                    string[] data = lines[i].Split(';');

                    // Rows are matched on file name, ignoring case; lines whose file name has no
                    // row are skipped.
                    LocatorInvoiceResultViewModel resultsModel = Results.FirstOrDefault(p => p.Result.FileName.Equals(data[0], StringComparison.InvariantCultureIgnoreCase));

                    if (resultsModel != null)
                    {
                        for (int j = 1; j < data.Length; j++)
                        {
                            // Values are trimmed and keyed by the header of the same column, so
                            // with header "File;Total" and line "a.pdf; 100.00" the row for a.pdf
                            // gets the key "Total" with value "100.00".
                            resultsModel.MatchList.Add(columns[j], data[j].Trim());
                        }
                    }
                }

                // Removing and re-adding the same items makes the collection raise change
                // notifications, so bound views rebind rows whose match lists changed.
                List<LocatorInvoiceResultViewModel> list = Results.ToList();
                Results.Clear();
                Results.AddRange(list);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError("Error checking results file", ex.Message);
                return;
            }
        }

        /// <summary>
        /// The base dispose runs only when disposing is true; a call with false does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
        }
    }
}
