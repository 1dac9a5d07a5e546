/*
 * Exposes a package profile's settings for binding: three output groups (original, exported and
 * import object), each with a save flag, a target folder and a file name prefix, plus encryption
 * and a password. Every property reads and writes straight through to the nested settings objects
 * of the profile given to the constructor, so edits land on that instance. Three browse commands
 * open a folder picker that starts at the current folder and store the choice back through the
 * matching property, which raises its change notification.
 */
using CEActPackaging.Settings;
using CECommon.Settings;
using CECommonUI;
using System;
using System.IO;
using _Window = System.Windows.Window;

namespace SolveRia
{
    public class PackageViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// Hands the profile and parent to the base view model; this class keeps no state of its
        /// own beyond lazily created commands.
        /// </summary>
        public PackageViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent) { }

        /// <summary>
        /// Casts the selected profile on each read, so a profile that is not PackageSettings throws
        /// InvalidCastException here rather than in the constructor.
        /// </summary>
        public PackageSettings Settings
        {
            get { return (PackageSettings)SelectedProfile; }
        }
        
        /// <summary>
        /// The save flag, folder and prefix setters raise their notification even when the value is
        /// unchanged.
        /// </summary>
        public Boolean SaveOriginal
        {
            get { return Settings.PackageOriginalSettings.Save; }
            set
            {
                Settings.PackageOriginalSettings.Save = value;
                OnPropertyChanged("SaveOriginal");
            }
        }
        public Boolean SaveExported
        {
            get { return Settings.PackageExportedSettings.Save; }
            set
            {
                Settings.PackageExportedSettings.Save = value;
                OnPropertyChanged("SaveExported");
            }
        }
        public Boolean SaveImportObject
        {
            get { return Settings.PackageImportObjectSettings.Save; }
            set
            {
                Settings.PackageImportObjectSettings.Save = value;
                OnPropertyChanged("SaveImportObject");
            }
        }

        /// <summary>
        /// Folder paths are stored as given; existence is checked only when browsing, to choose the
        /// picker's starting folder.
        /// </summary>
        public String ArchiveFolderOriginal
        {
            get { return Settings.PackageOriginalSettings.FolderPath; }
            set
            {
                Settings.PackageOriginalSettings.FolderPath = value;
                OnPropertyChanged("ArchiveFolderOriginal");
            }
        }
        public String ArchiveFolderExported
        {
            get { return Settings.PackageExportedSettings.FolderPath; }
            set
            {
                Settings.PackageExportedSettings.FolderPath = value;
                OnPropertyChanged("ArchiveFolderExported");
            }
        }
        public String ArchiveFolderImportObject
        {
            get { return Settings.PackageImportObjectSettings.FolderPath; }
            set
            {
                Settings.PackageImportObjectSettings.FolderPath = value;
                OnPropertyChanged("ArchiveFolderImportObject");
            }
        }

        public String FileNamePrefixOriginal
        {
            get { return Settings.PackageOriginalSettings.FileName; }
            set
            {
                Settings.PackageOriginalSettings.FileName = value;
                OnPropertyChanged("FileNamePrefixOriginal");
            }
        }
        public String FileNamePrefixExported
        {
            get { return Settings.PackageExportedSettings.FileName; }
            set
            {
                Settings.PackageExportedSettings.FileName = value;
                OnPropertyChanged("FileNamePrefixExported");
            }
        }
        public String FileNamePrefixImportObject
        {
            get { return Settings.PackageImportObjectSettings.FileName; }
            set
            {
                Settings.PackageImportObjectSettings.FileName = value;
                OnPropertyChanged("FileNamePrefixImportObject");
            }
        }

        /// <summary>
        /// Notifies only on a real change, and also raises EncryptionVisibility, which is derived
        /// from this flag.
        /// </summary>
        public Boolean IsEncryption
        {
            get { return Settings.IsEncryption; }
            set
            {
                if (Settings.IsEncryption != value)
                {
                    Settings.IsEncryption = value;
                    OnPropertyChanged("IsEncryption");
                    OnPropertyChanged("EncryptionVisibility");
                }
            }
        }

        /// <summary>
        /// Write-only: the value goes straight into the settings and no notification is raised.
        /// </summary>
        public String Password
        {
            set { Settings.Password = value; }
        }
        
        /// <summary>
        /// Shows the encryption options only while encryption is on.
        /// </summary>
        public System.Windows.Visibility EncryptionVisibility
        {
            get
            {
                if (IsEncryption)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

        #region Commands
        /// <summary>
        /// The browse commands are created on first access, cached, and can always run.
        /// </summary>
        private Telerik.Windows.Controls.DelegateCommand? browseOriginalFolderCommand;
        public Telerik.Windows.Controls.DelegateCommand BrowseOriginalFolderCommand
        {
            get
            {
                if (browseOriginalFolderCommand == null)
                    browseOriginalFolderCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { BrowseOriginalFolder(); },
                                                                                               (object p) => { return true; });

                return browseOriginalFolderCommand;
            }
        }
        private Telerik.Windows.Controls.DelegateCommand? browseImportObjectFolderCommand;
        public Telerik.Windows.Controls.DelegateCommand BrowseImportObjectFolderCommand
        {
            get
            {
                if (browseImportObjectFolderCommand == null)
                    browseImportObjectFolderCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { BrowseImportObjectFolder(); },
                                                                                           (object p) => { return true; });

                return browseImportObjectFolderCommand;
            }
        }
        private Telerik.Windows.Controls.DelegateCommand? browseImportedFolderCommand;
        public Telerik.Windows.Controls.DelegateCommand BrowseImportedFolderCommand
        {
            get
            {
                if (browseImportedFolderCommand == null)
                    browseImportedFolderCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { BrowseImportedFolder(); },
                                                                                           (object p) => { return true; });

                return browseImportedFolderCommand;
            }
        }
        #endregion
        #region Actions
        public override void ComposeContextMenu()
        {
            ComposeContextMenuFields(false, false, false, false);
        }
        
        /// <summary>
        /// Targets the exported group's folder, ArchiveFolderExported. The picker starts at the
        /// current folder only when it is non-blank and exists, otherwise at its own default; a
        /// cancelled picker leaves the folder unchanged.
        /// </summary>
        private void BrowseImportedFolder()
        {
            BrowseHandler _handler = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(ArchiveFolderExported) && Directory.Exists(ArchiveFolderExported))
            {
                _handler.InitialDirectory = ArchiveFolderExported;
            }
            if (_handler.FolderBrowserDialog())
            {
                ArchiveFolderExported = _handler.SelectedLocation;
            }
        }

        /// <summary>
        /// Same pattern for the import object folder: start at the existing folder and store only a
        /// confirmed choice.
        /// </summary>
        private void BrowseImportObjectFolder()
        {
            BrowseHandler _handler = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(ArchiveFolderImportObject) && Directory.Exists(ArchiveFolderImportObject))
            {
                _handler.InitialDirectory = ArchiveFolderImportObject;
            }
            if (_handler.FolderBrowserDialog())
            {
                ArchiveFolderImportObject = _handler.SelectedLocation;
            }
        }

        /// <summary>
        /// Same pattern for the original files' folder.
        /// </summary>
        private void BrowseOriginalFolder()
        {
            BrowseHandler _handler = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(ArchiveFolderOriginal) && Directory.Exists(ArchiveFolderOriginal))
            {
                _handler.InitialDirectory = ArchiveFolderOriginal;
            }
            if (_handler.FolderBrowserDialog())
            {
                ArchiveFolderOriginal = _handler.SelectedLocation;
            }
        }
        #endregion
    }
}
