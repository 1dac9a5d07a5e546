using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using Telerik.Windows.Controls;

namespace CECommonUI
{
    /// <summary>
    /// Base of the screens that edit one settings profile. Screens that test their settings on a
    /// file override BrowseTestFile and ProcessTestFile; a test shows its progress in a
    /// ProgressDialog on its own thread, whose Cancel button cancels cts.
    /// </summary>
    public abstract class SettingsProfileViewModel : TreeViewItemViewModel, ISettingsObjectViewModel
    {
        protected const int MaxProgressUpdates = 100;

        protected CancellationTokenSource cts;
        protected ProgressDialog progWindow;
        protected AutoResetEvent _progressWindowWaitHandle;

        private SettingsProfile selectedProfile;
        private string testFileName;
        private bool isBusy;
        private string busyContent;
        private bool useExistingRecogFiles;
        private DelegateCommand browseTestFileCommand;
        private DelegateCommand processTestFileCommand;

        protected SettingsProfileViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            this.selectedProfile = selectedProfile;
        }

        /// <summary>
        /// Setting another profile updates the screen's sub view models through UpdateSubElements.
        /// </summary>
        public SettingsProfile SelectedProfile
        {
            get { return selectedProfile; }
            set
            {
                selectedProfile = value;
                OnPropertyChanged("SelectedProfile");
                UpdateSubElements();
            }
        }

        public ISettingsObject SettingsObject
        {
            get { return selectedProfile; }
        }

        public string ProfileName
        {
            get { return SelectedProfile.Name; }
        }

        public virtual string TestFileName
        {
            get { return testFileName; }
            set
            {
                testFileName = value;
                OnPropertyChanged("TestFileName");
                ProcessTestFileCommand.InvalidateCanExecute();
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public string BusyContent
        {
            get { return busyContent; }
            set
            {
                busyContent = value;
                OnPropertyChanged("BusyContent");
            }
        }

        /// <summary>
        /// Test with the recognition results stored beside the test file instead of recognizing
        /// it again; offered where UseExistingRecogFilesVisibility shows it.
        /// </summary>
        public bool UseExistingRecogFiles
        {
            get { return useExistingRecogFiles; }
            set
            {
                useExistingRecogFiles = value;
                OnPropertyChanged("UseExistingRecogFiles");
            }
        }

        public virtual Visibility UseExistingRecogFilesVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public DelegateCommand BrowseTestFileCommand
        {
            get
            {
                if (browseTestFileCommand == null)
                    browseTestFileCommand = new DelegateCommand(p => { BrowseTestFile(); });
                return browseTestFileCommand;
            }
        }

        /// <summary>
        /// Runs the test once a test file is chosen.
        /// </summary>
        public DelegateCommand ProcessTestFileCommand
        {
            get
            {
                if (processTestFileCommand == null)
                    processTestFileCommand = new DelegateCommand(p => { ProcessTestFile(); }, p => !string.IsNullOrEmpty(TestFileName));
                return processTestFileCommand;
            }
        }

        /// <summary>
        /// Prepares the screen before its profile is edited; false stops the editing.
        /// </summary>
        public virtual Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        protected virtual void UpdateSubElements()
        {
        }

        protected virtual void BrowseTestFile()
        {
            var dialog = new BrowseHandler();
            if (dialog.OpenFileDialog())
            {
                TestFileName = dialog.SelectedLocation;
            }
        }

        protected virtual void ProcessTestFile()
        {
        }

        /// <summary>
        /// Progress of a test: errors go out as errors, everything else as messages.
        /// </summary>
        protected virtual void SendMessage(ProgressMessage message)
        {
            if (message.Type == ProgressTypes.Error)
                MessageHandler.SendError(message.Text);
            else
                MessageHandler.SendMessage(message.Text);
        }

        /// <summary>
        /// Thread start of the progress window: shows progWindow, signals
        /// _progressWindowWaitHandle and runs the window's dispatcher until it is closed.
        /// </summary>
        protected void ShowProgWindow()
        {
            progWindow = new ProgressDialog(() => cts?.Cancel());
            progWindow.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            progWindow.Show();
            _progressWindowWaitHandle.Set();
            Dispatcher.Run();
        }

        /// <summary>
        /// Opens the progress window on its own STA thread and shows message in it.
        /// </summary>
        protected void InitializeProgressWindow(bool indeterminate, string message)
        {
            _progressWindowWaitHandle = new AutoResetEvent(false);
            var progressWindowThread = new Thread(ShowProgWindow);
            progressWindowThread.SetApartmentState(ApartmentState.STA);
            progressWindowThread.IsBackground = true;
            progressWindowThread.Start();
            _progressWindowWaitHandle.WaitOne();
            progWindow.SetProgressBarType(indeterminate);
            progWindow.UpdateProgress(message, 0, MaxProgressUpdates);
        }
    }
}
