/*
 * Presents the logging settings as a tree-view node whose properties read and write the shared
 * settings object's LoggingSettings directly, some also raising notifications or adjusting related
 * flags. LoggingServers holds one LoggingServerViewModel per installed Windows service whose name
 * extends a fixed prefix, built by RefreshLogs on first demand or through the refresh command.
 * Changing LogFolder pushes the new folder into every server viewer, and the browse commands feed
 * folder pickers into LogFolder and StructureLogFolder. ShowStructureLogCommand is enabled only
 * while the structure log folder exists, and it opens a dialog over that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using SolveRia.Properties;
using System.ServiceProcess;
using CECommonUI;
using System.Xml.Schema;
using System.Windows.Controls;

namespace SolveRia
{
    public class LoggingViewModel : TreeViewHeaderViewModel
    {
        #region Fields
        private CEBaseSettings settings;
        private string logListViewListed;
        private string logListViewTabbed;
        private int logListViewTabIndex;
        private RadObservableCollection<LoggingServerViewModel> loggingServers;
        // Commands
        private DelegateCommand refreshLogCommand;
        private DelegateCommand browseLogCommand;
        private DelegateCommand browseStructureLogCommand;
        private DelegateCommand showStructureLogCommand;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// The settings are stored before LoadChildren runs.
        /// </summary>
        public LoggingViewModel(CEBaseSettings settings, TreeViewItemViewModel parent) :
            base(true, Resources.LoggingView_Title, parent)
        {
            this.settings = settings;
            this.Icon = @"/SolveRia;component/Images/a.logging.png";
            LoadChildren();
        }
        #endregion Constructor

        #region Properties
        public bool Enabled
        {
            get { return settings.LoggingSettings.Enabled; }
            set { settings.LoggingSettings.Enabled = value; }
        }
        public bool StructureLogEnabled
        {
            get { return settings.LoggingSettings.StructureLogEnabled; }
            set { settings.LoggingSettings.StructureLogEnabled = value; }
        }
        public ProgressTypes ProgressType
        {
            get { return settings.LoggingSettings.ProgressType; }
            // Choosing Highlevel switches all three store-info flags on through their setters,
            // which raise their own notifications; Default leaves them unchanged. Both visibility
            // properties depend on this value, so both are notified on every change.
            set 
            {
                settings.LoggingSettings.ProgressType = value;
                if (value == ProgressTypes.Highlevel)
                {
                    this.IsStoreInfoAttachments = true;
                    this.IsStoreInfoFrom = true;
                    this.IsStoreInfoSubject = true;
                }
                this.OnPropertyChanged("IsStoreInfoFromVisibility");
                this.OnPropertyChanged("IsStoreInfoAttachmentsVisibility");
            }
        }
        /// <summary>
        /// Keeps only the pairs whose Value equals the name of Highlevel or Default, so the picker
        /// offers just those two types.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> ProgressTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ProgressTypes>()
                    .Where<KeyValuePair<string, string>>(p => p.Value.Equals(ProgressTypes.Highlevel.ToString()) || p.Value.Equals(ProgressTypes.Default.ToString()));
            }
        }
        public LoggingSettings.LogRemovalTypes LogRemovalType
        {
            get { return settings.LoggingSettings.LogRemovalType; }
            set { settings.LoggingSettings.LogRemovalType = value; }
        }
        public static IEnumerable<KeyValuePair<string, string>> LogRemovalTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<LoggingSettings.LogRemovalTypes>(); }
        }
        public string LogFolder
        {
            get { return settings.LoggingSettings.LogFolder; }
            // Acts when the new value is blank or differs from the stored one. Each server viewer
            // gets the folder first, which recomputes its log path and may create the dated
            // directory; then the setting is stored and notified. An equal non-blank value changes
            // nothing.
            set
            {
                if (String.IsNullOrWhiteSpace(value) || !settings.LoggingSettings.LogFolder.Equals(value))
                {
                    foreach (var server in this.loggingServers)
                    {
                        server.LogFolder = value;
                    }
                    settings.LoggingSettings.LogFolder = value;
                    OnPropertyChanged("LogFolder");
                }
            }
        }
        public string StructureLogFolder
        {
            get { return settings.LoggingSettings.StructureLogFolder; }
            // InvalidateCanExecute makes the show command test again whether the new folder
            // exists.
            set 
            {
                settings.LoggingSettings.StructureLogFolder = value;
                this.OnPropertyChanged("StructureLogFolder");
                this.ShowStructureLogCommand.InvalidateCanExecute();
            }
        }
        public bool IsStoreInfoFrom
        {
            get { return settings.LoggingSettings.IsStoreInfoFrom; }
            set 
            {
                settings.LoggingSettings.IsStoreInfoFrom = value;
                this.OnPropertyChanged("IsStoreInfoFrom");
            }
        }
        public bool IsStoreInfoSubject
        {
            get { return settings.LoggingSettings.IsStoreInfoSubject; }
            set 
            {
                settings.LoggingSettings.IsStoreInfoSubject = value;
                this.OnPropertyChanged("IsStoreInfoSubject");
            }
        }
        public bool IsStoreInfoAttachments
        {
            get { return settings.LoggingSettings.IsStoreInfoAttachments; }
            set 
            {
                settings.LoggingSettings.IsStoreInfoAttachments = value;
                this.OnPropertyChanged("IsStoreInfoAttachments");
            }
        }
        /// <summary>
        /// Visible only when the loaded plugin is the single Applications value tested here and the
        /// progress type is Default; the attachments flag below depends on Default alone.
        /// </summary>
        public Visibility IsStoreInfoFromVisibility
        {
            get
            {
                if(Global.LoadedPlugin != Applications.Kofax || ProgressType != ProgressTypes.Default)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }
        public Visibility IsStoreInfoAttachmentsVisibility
        {
            get
            {
                if (ProgressType != ProgressTypes.Default)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Created empty on first read. Every read switches off the live list of each existing
        /// viewer and detaches its handlers, so re-binding stops all of their timers. An empty list
        /// is filled by RefreshLogs without raising a change notification for this property.
        /// </summary>
        public RadObservableCollection<LoggingServerViewModel> LoggingServers
        {
            get
            {
                if (loggingServers == null)
                {
                    loggingServers = new RadObservableCollection<LoggingServerViewModel>();
                }
                foreach (var s in this.loggingServers)
                {
                    s.EnableLogList = false;
                    s.UnsubscribeEvents();
                }
                if (!loggingServers.Any())
                {
                    RefreshLogs();
                }
                return loggingServers;
            }
        }
        

        public int LogListViewTabIndex
        {
            get { return logListViewTabIndex; }
            set
            {
                logListViewTabIndex = value;
                this.OnPropertyChanged("LogListViewTabIndex");
            }
        }
        #endregion Properties
        #region Command handlers
        /// <summary>
        /// The command passes false, so RefreshLogs raises the LoggingServers change and bound
        /// views read the getter again to get the rebuilt list.
        /// </summary>
        public DelegateCommand RefreshLogCommand
        {
            get
            {
                if (refreshLogCommand == null)
                {
                    refreshLogCommand = new DelegateCommand(
                        p =>
                        {
                            RefreshLogs(false);
                        },
                        p => true);
                }
                return refreshLogCommand;
            }
        }
        public DelegateCommand BrowseLogCommand
        {
            get
            {
                if (browseLogCommand == null)
                {
                    browseLogCommand = new DelegateCommand(
                        p =>
                        {
                            BrowseLog();
                        },
                        p => true);
                }
                return browseLogCommand;
            }
        }
        public DelegateCommand BrowseStructureLogCommand
        {
            get
            {
                if (browseStructureLogCommand == null)
                {
                    browseStructureLogCommand = new DelegateCommand(
                        p =>
                        {
                            BrowseStructureLog();
                        },
                        p => true);
                }
                return browseStructureLogCommand;
            }
        }
        /// <summary>
        /// CanExecute is whether the folder exists; the StructureLogFolder setter asks for this
        /// test to run again.
        /// </summary>
        public DelegateCommand ShowStructureLogCommand
        {
            get
            {
                if (showStructureLogCommand == null)
                {
                    showStructureLogCommand = new DelegateCommand(
                        p =>
                        {
                            ShowStructureLog();
                        },
                        p =>
                        {
                            return Directory.Exists(StructureLogFolder);
                        });
                }
                return showStructureLogCommand;
            }
        }
        #endregion Command handlers
        #region Methods
        /// <summary>
        /// Checks the folder again because it may have vanished since CanExecute ran. The dialog
        /// gets a view model for that folder, is owned by the application's first window, and is
        /// shown without blocking.
        /// </summary>
        private void ShowStructureLog()
        {
            if (Directory.Exists(StructureLogFolder))
            {
                var structureLogDialog = new StructureLogDialog(new StructureLogDialogViewModel(StructureLogFolder))
                {
                    Owner = (ContentControl)System.Windows.Application.Current.Windows[0]
                };
                structureLogDialog.Show();
            }
        }
        /// <summary>
        /// Clears the list and adds a viewer for each service whose name starts with the prefix and
        /// is longer than it, so a service named exactly the prefix is skipped. Every occurrence of
        /// Service is removed from the name, so CEImportService_2 becomes CEImport_2, and its
        /// suffix gives the viewer's log file id and header. noPropertyChange defaults to true for
        /// the getter's call.
        /// </summary>
        private void RefreshLogs(bool noPropertyChange = true)
        {
            this.loggingServers.Clear();
            var serviceName = "CEImportService";
            foreach (var s in ServiceController.GetServices())
            {
                if (s.ServiceName.StartsWith(serviceName) && (s.ServiceName.Length != serviceName.Length))
                {
                    this.loggingServers.Add(new LoggingServerViewModel(this.LogFolder, LicenseSettings.ServerName, s.ServiceName.Replace("Service", "")));
                }
            }

            if (!noPropertyChange)
                OnPropertyChanged("LoggingServers");
        }
        /// <summary>
        /// Starts the picker in the current folder only when that folder is set and exists. A
        /// chosen folder goes through the LogFolder setter, so the server viewers follow it.
        /// </summary>
        private void BrowseLog()
        {
            var browse = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(this.LogFolder) && Directory.Exists(this.LogFolder))
            {
                browse.InitialDirectory = this.LogFolder;
            }

            if (browse.FolderBrowserDialog())
            {
                this.LogFolder = browse.SelectedLocation;
            }
        }
        /// <summary>
        /// Works like BrowseLog for the structure log folder; its setter also makes the show
        /// command re-test the new folder.
        /// </summary>
        private void BrowseStructureLog()
        {
            var browse = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(this.StructureLogFolder) && Directory.Exists(this.StructureLogFolder))
            {
                browse.InitialDirectory = this.StructureLogFolder;
            }

            if (browse.FolderBrowserDialog())
            {
                this.StructureLogFolder = browse.SelectedLocation;
            }
        }
        #endregion Methods
    }
}
