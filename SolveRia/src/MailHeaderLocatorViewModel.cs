/*
 * Backs the settings screen of a mail header locator and runs it on a test file. Each option
 * property reads and writes straight through to the MailHeaderLocator held in Locator, raising
 * PropertyChanged only when the value changes. ProcessTestFile loads OCR results for TestFileName,
 * then validates and executes the locator on a single WorkflowDocument. It stores the OCR results
 * back and copies the locator's results into Results for display, reporting the elapsed time or
 * any failure in a popup.
 */
using CEStructures;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Data;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Threading;

namespace SolveRia
{
    public class MailHeaderLocatorViewModel : BaseFormatLocatorViewModel
    {
        RadObservableCollection<MailHeaderLocatorResult> results;
        ProfileStringSelectViewModel recognitionSettingsVm;

        public MailHeaderLocatorViewModel(BaseLocator locator) : base(locator)
        {
            // Locator must be a MailHeaderLocator; otherwise the as cast yields null and reading
            // OcrSettings throws. The cast to FormatLocator reaches OcrSettings and
            // LocatorOcrType, which are read through that base type here and below.
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrSettingsProfiles, ((VeltaRio.Settings.ExtractionTypes.FormatLocator)(Locator as VeltaRio.Settings.ExtractionTypes.MailHeaderLocator)).OcrSettings, typeof(OcrSettingsViewModel), Locator, this);
        }

        public VeltaRio.Settings.ExtractionTypes.MailHeaderLocator Settings => Locator as VeltaRio.Settings.ExtractionTypes.MailHeaderLocator;

        public LocatorOcrTypes LocatorOcrType
        {
            get => ((VeltaRio.Settings.ExtractionTypes.FormatLocator)Settings).LocatorOcrType;
            set
            {
                if (((VeltaRio.Settings.ExtractionTypes.FormatLocator)Settings).LocatorOcrType != value)
                {
                    ((VeltaRio.Settings.ExtractionTypes.FormatLocator)Settings).LocatorOcrType = value;
                    OnPropertyChanged("LocatorOcrType");
                    // ShowRecogSettings is derived from LocatorOcrType, so it is announced
                    // together with it to refresh bindings.
                    OnPropertyChanged("ShowRecogSettings");
                }
            }
        }

        public bool ShowBlocksOnly
        {
            get => Settings.ShowBlocksOnly;
            set
            {
                if (Settings.ShowBlocksOnly != value)
                {
                    Settings.ShowBlocksOnly = value;
                    OnPropertyChanged("ShowBlocksOnly");
                }
            }
        }

        public bool IgnoreAddressNoDot
        {
            get => Settings.IgnoreAddressNoDot;
            set
            {
                if (Settings.IgnoreAddressNoDot != value)
                {
                    Settings.IgnoreAddressNoDot = value;
                    OnPropertyChanged("IgnoreAddressNoDot");
                }
            }
        }

        public bool IgnoreNameAllCaps
        {
            get => Settings.IgnoreNameAllCaps;
            set
            {
                if (Settings.IgnoreNameAllCaps != value)
                {
                    Settings.IgnoreNameAllCaps = value;
                    OnPropertyChanged("IgnoreNameAllCaps");
                }
            }
        }

        public bool MergeNameParts
        {
            get => Settings.MergeNameParts;
            set
            {
                if (Settings.MergeNameParts != value)
                {
                    Settings.MergeNameParts = value;
                    OnPropertyChanged("MergeNameParts");
                }
            }
        }

        public bool MergeMidParts
        {
            get => Settings.MergeMidParts;
            set
            {
                if (Settings.MergeMidParts != value)
                {
                    Settings.MergeMidParts = value;
                    OnPropertyChanged("MergeMidParts");
                }
            }
        }

        public bool PartialAddressOnly
        {
            get => Settings.PartialAddressOnly;
            set
            {
                if (Settings.PartialAddressOnly != value)
                {
                    Settings.PartialAddressOnly = value;
                    OnPropertyChanged("PartialAddressOnly");
                }
            }
        }

        /// <summary>
        /// Created on first read; in this class it is filled by ProcessTestFile, which clears it
        /// before each refill.
        /// </summary>
        public RadObservableCollection<MailHeaderLocatorResult> Results
        {
            get
            {
                if (results == null)
                {
                    results = new RadObservableCollection<MailHeaderLocatorResult>();
                }
                return results;
            }
        }

        /// <summary>
        /// Recognition settings are shown for every OCR type except Zone.
        /// </summary>
        public override bool ShowRecogSettings => LocatorOcrType != LocatorOcrTypes.Zone;

        public Visibility PerformOcrVisibility => Visibility.Visible;
        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get
            {
                return recognitionSettingsVm;
            }
            set
            {
                if (recognitionSettingsVm != value)
                {
                    recognitionSettingsVm = value;
                    OnPropertyChanged("RecognitionSettingsVm");
                }
            }
        }

        public ILocator SelectedLocatorTableStart
        {
            get => Settings.LocatorTableStart;
            set
            {
                // ILocator is an interface, so != here is a reference comparison.
                if (Settings.LocatorTableStart != value)
                {
                    Settings.LocatorTableStart = value;
                    OnPropertyChanged("SelectedLocatorTableStart");
                }
            }
        }

        public ILocator SelectedLocatorTableEnd
        {
            get => Settings.LocatorTableEnd;
            set
            {
                if (Settings.LocatorTableEnd != value)
                {
                    Settings.LocatorTableEnd = value;
                    OnPropertyChanged("SelectedLocatorTableEnd");
                }
            }
        }

        /// <summary>
        /// Builds a new list of every format locator in LocatorsCollection, ordered by Name, on
        /// each read.
        /// </summary>
        public List<BaseLocator> LocatorsList => VeltaRio.Settings.LocatorsCollection.FormatLocators.OrderBy(p => p.Name).ToList();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
        }

        public WorkflowDocument TestDocument
        {
            get;
            set;
        }

        protected override void ProcessTestFile()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            try
            {
                var progress = new ConsoleProgress<ProgressMessage>(data => SendMessage(data));
                // UseExistingRecogFiles is passed to the loader along with the file name. The
                // loaded results become the OCR pages of the test document's first medium.
                List<OcrResult> ocrResults = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);
                Stopwatch processTimer = new Stopwatch();
                var doc = new WorkflowDocument(Path.GetFileName(TestFileName), TestFileName);
                doc.Media[0].OcrResults.AddRange(ocrResults);
                // Timing starts after OCR loading. The reported seconds cover the progress window,
                // validation and execution, but not loading or storing OCR results.
                processTimer.Start();
                InitializeProgressWindow(true, "Executing locator ...");
                var valRes = ((VeltaRio.Settings.ExtractionTypes.BaseLocator)Settings).Validate();
                // Validation errors are joined one per line into a single exception. The general
                // catch below shows it as a popup error, and the locator is not executed.
                if (valRes.Any())
                    throw new Exception(string.Join(Environment.NewLine, valRes.Select(p => p.ErrString)));
                ((VeltaRio.Settings.ExtractionTypes.BaseLocator)Settings).Execute(null, new List<WorkflowDocument> { doc }, 0, progress, cancelTokenSource.Token);
                // Dispatcher.Invoke runs Close on the thread that owns the progress window, as WPF
                // requires for calls on a window.
                progWindow.Dispatcher.Invoke(progWindow.Close);
                processTimer.Stop();
                OcrResultHandler.StoreOcrResults(doc);
                Results.Clear();
                TestDocument = doc;
                // Each locator result is cast to MailHeaderLocatorResult; an entry of another type
                // throws InvalidCastException, which the general catch handles.
                Settings.Results.ForEach(p => Results.Add((MailHeaderLocatorResult)p));
                // Milliseconds are divided by 1000f to give seconds, so 2500 ms is shown as 2.5.
                MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title, string.Format(Properties.Resources.Message_TestCompleted, processTimer.ElapsedMilliseconds / 1000f));
            }
            catch (AggregateException error)
            {
                progWindow.Dispatcher.Invoke(progWindow.Close);

                // An AggregateException holding any OperationCanceledException counts as a
                // cancellation and is logged as a message rather than a popup. Otherwise the
                // message of the first inner exception is shown.
                if (error.InnerExceptions.Any(p => p is OperationCanceledException))
                {
                    MessageHandler.SendMessage("Task cancelled");
                    return;
                }

                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, error.InnerException.Message);
            }
            catch (OperationCanceledException)
            {
                // A cancellation thrown directly takes the same quiet path as the wrapped case
                // above.
                progWindow.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception error)
            {
                progWindow.Dispatcher.Invoke(progWindow.Close);
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, error.Message);
            }
            finally
            {
                // The token source is disposed on every exit path, including the early return on
                // cancellation.
                cancelTokenSource?.Dispose();
            }
        }
    }
}
