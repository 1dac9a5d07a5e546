/*
 * Presents an export settings profile to a WPF view as bindable properties that read and write
 * straight through to the profile selected in the base class and raise a change notice on each
 * write. Two commands, built on first use, open folder and file dialogs through BrowseHandler.
 * They write the chosen path back through those same properties, so the view refreshes after a
 * pick.
 */
using CEActExtInfoExport.Settings;
using CECommon.Settings;
using CECommonUI;
using System;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class ExtInfoExportViewModel : SettingsProfileViewModel
    {
        public ExtInfoExportSettings Settings
        {
            // A direct cast, so a selected profile of another type throws InvalidCastException
            // instead of yielding null; every property below reads through here.
            get { return (ExtInfoExportSettings)SelectedProfile; }
            // The empty name follows the INotifyPropertyChanged convention that every property may
            // have changed, which the pass-through properties need once the profile is swapped.
            set { SelectedProfile = (SettingsProfile)value; OnPropertyChanged(""); }
        }

        public bool ParseValuesAsTextExported
        {
            get { return Settings.ArchiveXlsSettings.ParseValuesAsText; }
            set { Settings.ArchiveXlsSettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextExported"); }
        }

        public string ArchiveFolder
        {
            get { return Settings.ArchiveXlsSettings.ArchiveFolder; }
            set { Settings.ArchiveXlsSettings.ArchiveFolder = value; OnPropertyChanged("ArchiveFolder"); }
        }

        public string FileName
        {
            get { return Settings.ArchiveXlsSettings.FileName; }
            set { Settings.ArchiveXlsSettings.FileName = value; OnPropertyChanged("FileName"); }
        }


        public string LogoFilename
        {
            get { return Settings.ArchiveXlsSettings.LogoFilename; }
            set { Settings.ArchiveXlsSettings.LogoFilename = value; OnPropertyChanged("LogoFilename"); }
        }

        public bool Overwrite
        {
            get { return Settings.Overwrite; }
            set { Settings.Overwrite = value; OnPropertyChanged("Overwrite"); }
        }

        public ExtInfoExportViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
            base(selectedProfile, parent)
        {

        }

        private DelegateCommand browseImportedFolderCommand;
        public DelegateCommand BrowseImportedFolderCommand
        {
            get
            {
                // Built on first read and cached, so bindings reuse one instance; the second
                // lambda makes it always executable, and it runs BrowseExportedFolder.
                if (browseImportedFolderCommand == null)
                {
                    browseImportedFolderCommand =
                        new DelegateCommand((p) => { BrowseExportedFolder(); }, (p) => { return true; });
                }
                return browseImportedFolderCommand;
            }
        }

        private DelegateCommand browseLogoCommand;
        public DelegateCommand BrowseLogoCommand
        {
            get
            {
                if (browseLogoCommand == null)
                {
                    browseLogoCommand =
                        new DelegateCommand((p) => { BrowseLogoFile(); }, (p) => { return true; });
                }
                return browseLogoCommand;
            }
        }
        private void BrowseExportedFolder()
        {
            var browseHandler = new BrowseHandler();
            // Only a non-blank path naming an existing folder seeds the dialog; otherwise the
            // dialog keeps its own default.
            if (!String.IsNullOrWhiteSpace(ArchiveFolder) && System.IO.Directory.Exists(ArchiveFolder))
            {
                browseHandler.InitialDirectory = ArchiveFolder;
            }
            if (browseHandler.FolderBrowserDialog())
            {
                // Assigning through the property writes the profile and raises the notice; a
                // cancelled dialog leaves the old value.
                ArchiveFolder = browseHandler.SelectedLocation;
            }
        }

        private void BrowseLogoFile()
        {
            var browseHandler = new BrowseHandler();
            if (!String.IsNullOrWhiteSpace(LogoFilename))
            {
                // Starts in the logo's folder, e.g. C:\img\logo.png gives C:\img, without the
                // existence check used for the folder browse.
                browseHandler.InitialDirectory = System.IO.Path.GetDirectoryName(LogoFilename);
            }
            if (browseHandler.OpenFileDialog())
            {
                LogoFilename = browseHandler.SelectedLocation;
            }
        }

        public override void ComposeContextMenu()
        {
            ComposeContextMenuFields(false, false, false, false);
        }
    }
}
