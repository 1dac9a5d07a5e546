/*
 * View model that runs an Importer from the GUI and collects its progress text for display.
 * Whether an Importer exists is the run state: the execute command is enabled only while it is
 * null and the stop command only while it is set, and both are re-evaluated whenever it changes.
 * Progress messages arrive through a Progress callback and are appended to TextLines, and each one
 * raises TextLinesFilled so the view can scroll. A stop text in a message ends the run as if the
 * user had stopped it.
 */
using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CECommon.Structures;
using CECommonUI;
using System.ServiceProcess;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Interop;

namespace CEImportUI
{
    public class MainViewModel
    {
        private bool isRunning = false;

        /// <summary>
        /// Version of the assembly that contains this class, read by reflection on every access.
        /// </summary>
        public string Version
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Null while idle. The CanExecute checks below depend on that.
        /// </summary>
        private CEClassBuilder.Importer Importer { get; set; }
        private RadObservableCollection<String> textLines;

        public event TextLinesFilledHandler TextLinesFilled;

        public MainViewModel()
        {
        }

        /// <summary>
        /// Created on first read, so bindings and UpdateWindow share one collection.
        /// </summary>
        public RadObservableCollection<String> TextLines
        {
            get
            {
                if (textLines == null)
                {
                    textLines = new RadObservableCollection<string>();
                }
                return textLines;
            }
        }

        private DelegateCommand executeCommand;

        public DelegateCommand ExecuteCommand
        {
            get
            {
                if (executeCommand == null)
                {
                    executeCommand = new DelegateCommand(p =>
                    {
                        ExecuteByGui();
                    }, p =>
                    {
                        return Importer == null;
                    });
                }
                return executeCommand;
            }
        }

        private DelegateCommand stopExecutionCommand;

        public DelegateCommand StopExecutionCommand
        {
            get
            {
                if (stopExecutionCommand == null)
                {
                    stopExecutionCommand = new DelegateCommand(p =>
                    {
                        StopExecution();
                    }, p =>
                    {
                        return Importer != null;
                    });
                }
                return stopExecutionCommand;
            }
        }


        /// <summary>
        /// Runs without the GUI: it passes the service to Execute and leaves the commands
        /// untouched.
        /// </summary>
        public void ExecuteByService(ServiceBase service)
        {
            this.Importer = new CEClassBuilder.Importer(true);
            this.Importer.Execute(service);
        }

        private void ExecuteByGui()
        {
            // Also allows a new run when an Importer remains whose worker thread is no longer
            // Running.
            if ((Importer == null || Importer.ThreadWorker.ThreadState != System.Threading.ThreadState.Running))
            {
                isRunning = true;

                // Progress<T> posts callbacks to the synchronization context captured here. When
                // this runs on the UI thread, UpdateWindow does too and may change TextLines.
                var progress = new Progress<object>((data) =>
                {
                    this.UpdateWindow(data);
                });

                Importer = new CEClassBuilder.Importer(progress);
                // Re-evaluated before Execute so the buttons swap state as the run starts.
                ExecuteCommand.InvalidateCanExecute();
                StopExecutionCommand.InvalidateCanExecute();
                Importer.Execute(null);
            }
        }

        /// <summary>
        /// Also called when the window closes and when a stop message arrives. With no Importer, it
        /// only resets the commands.
        /// </summary>
        public void StopExecution()
        {
            if (Importer != null)
            {
                Importer.Stop();
            }
            Importer = null;
            ExecuteCommand.InvalidateCanExecute();
            StopExecutionCommand.InvalidateCanExecute();
        }

        private void UpdateWindow(object message)
        {
            if (message is ProgressMessage progressMessage)
            {
                // Only these four types reach the log. Other types are dropped but are still
                // checked for stop text below.
                if (progressMessage.Type == ProgressTypes.Status || progressMessage.Type == ProgressTypes.Information
                    || progressMessage.Type == ProgressTypes.Warning || progressMessage.Type == ProgressTypes.Debug)
                {
                    this.TextLines.Add(progressMessage.Text);
                }
                // Case-insensitive substring match. For example, a message "Polling aborted by
                // user" clears the Importer and disables the stop command.
                if (progressMessage.Text.ToLower().Contains("application was stopped!") ||
                    progressMessage.Text.ToLower().Contains("polling aborted"))
                {
                    isRunning = false;
                    StopExecution();
                }
            }

            // Raised for every callback, including data that is not a ProgressMessage.
            this.OnTextLinesFilled();

        }

        protected internal void OnTextLinesFilled()
        {
            TextLinesFilled?.Invoke();
        }
    }
}
