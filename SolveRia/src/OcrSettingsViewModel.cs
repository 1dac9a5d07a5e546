/*
 * Presents an OCR settings profile for editing, keeps an Abbyy engine view model in step with the
 * profile's engine type, and runs a test recognition on a chosen file. Settings reads the base
 * SelectedProfile as OcrSettings, so the engine view model and the test run both work from that
 * shared profile. Changing SelectedEngineType calls RefreshEngine, which rebuilds EngineVm and the
 * image cleanup selector. ProcessTestFile validates the profile and recognizes TestFileName with a
 * clone of the settings. It reports elapsed time and page text through MessageHandler, closes the
 * progress window on each path that reaches recognition or fails, and disposes the cancellation
 * source in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CECommonUI;
using CECommon.Settings;
using CECommon;
using CECommon.Interfaces;
using CEActRecognition.Settings;
using CECommon.Structures;
using SolveRia.Helper_Classes;
using System.Threading;
using System.Diagnostics;
using System.IO;
using CEActRecognition;
using CEActRecognition.Engines;
using System.Windows.Threading;
using System.Windows;
using CEImport.Settings;

namespace SolveRia
{
    public class OcrSettingsViewModel : RecognitionSettingsViewModel
    {
        #region Properties
        private OcrEngineBaseViewModel engineVm = null;

        public OcrSettings Settings
        {
            get { return (OcrSettings)this.SelectedProfile; }
            set
            {
                this.SelectedProfile = value;
                base.OnPropertyChanged("Settings");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> EngineTypesList
        {
            get
            {
                return new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(OcrEngineTypes.Abbyy.ToString(), EnumHelper.Description(OcrEngineTypes.Abbyy)) };
            }
        }

        public OcrEngineTypes SelectedEngineType
        {
            get { return Settings.OcrEngineType; }
            set
            {
                // Only a real change writes, notifies and rebuilds, so rebinding the same type
                // keeps the current EngineVm.
                if (Settings.OcrEngineType != value)
                {
                    Settings.OcrEngineType = value;
                    base.OnPropertyChanged("SelectedEngineType");
                    this.RefreshEngine();
                }
            }
        }

        public OcrEngineBaseViewModel EngineVm
        {
            get { return this.engineVm; }
            set
            {
                if (this.engineVm != value)
                {
                    this.engineVm = value;
                    base.OnPropertyChanged("EngineVm");
                }
            }
        }
        #endregion

        #region ICTOR
        public OcrSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Methods
        public override void RefreshEngine()
        {
            // Cleared first so the view drops the old engine panel; for engine types other than
            // Abbyy it stays null.
            this.EngineVm = null;
            if (this.Settings.OcrEngineType == OcrEngineTypes.Abbyy)
            {
                this.ImageCleanupSettingsVm = new ProfileStringSelectViewModel(Properties.Resources.ImageCleanUpView_Title, ProfilesCollection.ImageCleanupAdvancedSettingsProfiles,
                                                                               ((BaseRecognitionSettings)this.SelectedProfile).ImageCleanupAdvancedSettings, typeof(ImageCleanupAdvancedSettingsViewModel), this.SelectedProfile, this);
                // The engine settings are passed through an as-cast, so settings of another type
                // reach the engine view model as null.
                this.EngineVm = new OcrEngineAbbyyViewModel(this.Settings.OcrEngineSettings as OcrEngineAbbyySettings, this);
            }
        }
        #endregion

        #region Command Methods
        protected override async void ProcessTestFile()
        {
            try
            {
                this.cts = new CancellationTokenSource();
                // Progress<T> posts each report to the synchronization context captured here, so
                // SendMessage runs on the thread that started the test.
                IProgress<ProgressMessage> progress = new Progress<ProgressMessage>(data =>
                {
                    this.SendMessage(data);
                });

                new OcrEngineAbbyy(progress, 0, this.cts.Token);
                Stopwatch watch = new Stopwatch();
                watch.Start();

                // Validation runs before any recognition. On failure only the first error's text
                // is shown, and recognition is skipped.
                List<ValidateResult> listVR = ((SettingsProfile)this.Settings).Validate(null);
                if (listVR.Count > 0)
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, listVR[0].ErrString);
                }
                else
                {
                    List<OcrResult> ocrResults = null;
                    this.InitializeProgressWindow(true, "Executing recognition ...");
                    Recognizer rec = new Recognizer(progress, 0, this.cts.Token);
                    // Recognition receives the result of ObjectCopier.Clone, and IsDefault is
                    // cleared on that result rather than on the edited Settings.
                    OcrSettings clonedSettings = CECommon.ObjectCopier.Clone<OcrSettings>(this.Settings);
                    clonedSettings.IsDefault = false;
                    WorkflowDocument document = new WorkflowDocument(Path.GetFileName(this.TestFileName), new Medium(this.TestFileName));
                    // Distinct drops repeated results before they are counted and printed.
                    ocrResults = rec.PerformOcr(this.TestFileName, clonedSettings, null, null, document, true).Distinct().ToList();
                    this.progWindow.Dispatcher.Invoke(this.progWindow.Close);

                    watch.Stop();
                    // Elapsed milliseconds divided by 1000F give seconds as a float; for example,
                    // 2500 ms is reported as 2.5.
                    MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title, string.Format(Properties.Resources.Message_RecognitionCompleted, watch.ElapsedMilliseconds / 1000F));
                    StringBuilder sb = new StringBuilder();
                    if (ocrResults.Any())
                    {
                        // The page count comes from the first result, while the text comes from
                        // the first result whose ResultType is Success. With two pages, the output
                        // holds blocks headed Page 1 and Page 2, each followed by that page's
                        // trimmed text.
                        for (int i = 0; i < ocrResults[0].Pages.Count; i++)
                        {
                            sb.AppendLine("=========== Page " + (i + 1) + " ===========");
                            sb.AppendLine();
                            sb.AppendLine(ocrResults.First(p => p.ResultType == RecogResultTypes.Success).Pages[i].Ocr.Trim());
                        }
                    }
                    else
                    {
                        sb.AppendLine("No recogntion results...");
                    }
                    MessageHandler.SendTestResults(sb.ToString());
                }
            }
            catch (OperationCanceledException)
            {
                MessageHandler.SendMessage("Task cancelled");
                if (this.progWindow != null)
                {
                    this.progWindow.Dispatcher.Invoke(this.progWindow.Close);
                }
            }
            catch (AggregateException ae)
            {
                if (this.progWindow != null)
                {
                    this.progWindow.Dispatcher.Invoke(this.progWindow.Close);
                }
                // A cancellation wrapped in an AggregateException is reported like a direct
                // cancellation; any other failure shows the aggregate's message in a popup.
                if (ae.InnerException is OperationCanceledException)
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ae.Message);
                }
            }
            catch (Exception ex)
            {
                if (this.progWindow != null)
                {
                    this.progWindow.Dispatcher.Invoke(this.progWindow.Close);
                }
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_RecognizingFile_Title, ex.Message);
            }
            finally
            {
                // Runs on every path, including validation failure, so the source is disposed and
                // IsBusy is cleared even when no recognition started.
                this.cts.Dispose();
                this.IsBusy = false;
            }
        }
        #endregion

    }
}
