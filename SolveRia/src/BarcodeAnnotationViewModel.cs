/*
 * Tree-view settings node for barcode annotations. Its properties read and write the
 * BarcodeAnnotationSettings held as BaseSettings and raise change notifications, and its lists
 * supply enum values with descriptions. ProcessTestFile prints a barcode onto the test file on a
 * background task and opens the result with the shell.
 */
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEActAnnotations;
using CEActAnnotations.Settings;
using CEImport.Settings;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace SolveRia
{
    public class BarcodeAnnotationViewModel : BaseAnnotationViewModel
    {
        public BarcodeAnnotationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
        }

        /// <summary>
        /// Hides the base Settings with a typed view; the cast throws InvalidCastException when
        /// BaseSettings holds another settings type.
        /// </summary>
        public new BarcodeAnnotationSettings Settings => (BarcodeAnnotationSettings)this.BaseSettings;

        #region Settings wrappers
        /// <summary>
        /// Each wrapper writes straight into the settings object with no range checks and raises
        /// PropertyChanged under its own name.
        /// </summary>
        public CEActAnnotations.Settings.AnnotationBarcodeTypes BarcodeType
        {
            get { return Settings.BarcodeType; }
            set
            {
                Settings.BarcodeType = value;
                OnPropertyChanged("BarcodeType");
            }
        }
        public Aspose.BarCode.Generation.CodeLocation CodeLocation
        {
            get { return Settings.CodeLocation; }
            set
            {
                Settings.CodeLocation = value;
                OnPropertyChanged("CodeLocation");
            }
        }
        public Aspose.BarCode.Generation.TextAlignment CodeTextAlignment
        {
            get { return Settings.CodeTextAlignment; }
            set
            {
                Settings.CodeTextAlignment = value;
                OnPropertyChanged("CodeTextAlignment");
            }
        }
        public int Resolution
        {
            get { return Settings.Resolution; }
            set
            {
                Settings.Resolution = value;
                OnPropertyChanged("Resolution");
            }
        }
        #endregion
        /// <summary>
        /// Evaluated on every read, returning a value and description pair for each barcode type.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> BarcodeTypesList => EnumHelper.GetAllValuesAndDescriptions<AnnotationBarcodeTypes>();

        public IEnumerable<KeyValuePair<string, string>> CodeLocationsList => EnumHelper.GetAllValuesAndDescriptions<Aspose.BarCode.Generation.CodeLocation>();

        public IEnumerable<KeyValuePair<string, string>> CodeTextAlignmentList => EnumHelper.GetAllValuesAndDescriptions<Aspose.BarCode.Generation.TextAlignment>();

        /// <summary>
        /// Because this is async void, errors cannot reach the caller and are handled by the catch
        /// blocks here.
        /// </summary>
        protected async override void ProcessTestFile()
        {

            try
            {
                this.cts = new CancellationTokenSource();
                // Progress is created on the calling thread, so SendMessage callbacks run in that
                // thread's context rather than on the worker.
                var progress = new Progress<ProgressMessage>(data => { SendMessage(data); });
                IsBusy = true;
                await Task.Run(() =>
                {
                    // A new WorkflowDocument and AnnotationOutputData are built for this run; the
                    // typed settings, annotation text and counter file name come from
                    // BaseSettings.
                    AnnotationBarcodePrinter ag = new(progress, 0, cts.Token);
                    Medium medium = new(TestFileName);
                    ag.PrintBarcode(new WorkflowDocument(null!, ""), medium, (this.BaseSettings as BarcodeAnnotationSettings)!, this.BaseSettings!.AnnotationText, this.BaseSettings.CounterFileName, new AnnotationOutputData());
                    IsBusy = false;
                    // The printed file is opened with its associated application through the
                    // shell.
                    Process.Start(new ProcessStartInfo { FileName = medium.FileName, UseShellExecute = true });
                }, cts.Token);
            }
            catch (OperationCanceledException)
            {
                // await rethrows the task's own exception, so a cancelled token ends up here.
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (AggregateException ae)
            {
                // An AggregateException is reported as cancelled only when its inner exception is
                // a cancellation.
                if (ae.InnerException is OperationCanceledException)
                {
                    MessageHandler.SendMessage("Task cancelled");
                }
                else
                {
                    MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ae.Message);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                // A new token source is made for each run and disposed here; IsBusy is cleared on
                // every path.
                this.cts.Dispose();
                IsBusy = false;
            }
        }
    }
}
