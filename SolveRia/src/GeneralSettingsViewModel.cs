/*
 * Binds the general export profile's folder, format, file encoding and overwrite flag to the view.
 * Each property reads and writes the selected profile, cast to export settings, and raises a
 * change notice when written. A browse command fills in the folder. A child view model built from
 * the profile's document content type holds the field mappings.
 */
using System;
using System.Collections.Generic;
using CEActExport.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// View model of a general export profile: the folder documents are exported to, the
    /// index file written with them and its field mappings.
    /// </summary>
    public class GeneralSettingsViewModel : SettingsProfileViewModel
    {
        public GeneralSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            // Settings must already work here, so construction throws on the cast unless the
            // profile is export settings.
            FieldMappingsVM = new GeneralFieldMappingsViewModel(Settings.DocumentContentType, this);
        }

        public ExportSettings Settings
        {
            get { return (ExportSettings)SelectedProfile; }
        }

        private DelegateCommand browseExportFolderCommand;

        public GeneralFieldMappingsViewModel FieldMappingsVM { get; }

        public string ExportFolder
        {
            get { return Settings.ExportFolder; }
            set
            {
                Settings.ExportFolder = value;
                OnPropertyChanged("ExportFolder");
            }
        }

        public ExportFormats ExportFormat
        {
            get { return Settings.ExportFormat; }
            set
            {
                Settings.ExportFormat = value;
                OnPropertyChanged("ExportFormat");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ExportFormatsList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<ExportFormats>(); }
        }

        public string FileEncoding
        {
            get { return Settings.FileEncoding; }
            set
            {
                Settings.FileEncoding = value;
                OnPropertyChanged("FileEncoding");
            }
        }

        public bool Overwrite
        {
            get { return Settings.Overwrite; }
            set
            {
                Settings.Overwrite = value;
                OnPropertyChanged("Overwrite");
            }
        }

        public DelegateCommand BrowseExportFolderCommand
        {
            get
            {
                // Created on first read and reused after that, so every binding gets the same
                // command.
                if (browseExportFolderCommand == null)
                    browseExportFolderCommand = new DelegateCommand(p => BrowseExportFolder());
                return browseExportFolderCommand;
            }
        }

        private void BrowseExportFolder()
        {
            BrowseHandler handler = new BrowseHandler();
            // The folder is set only when the dialog returns true, and it is set through the
            // property so the change notice fires.
            if (handler.FolderBrowserDialog())
                ExportFolder = handler.SelectedLocation;
        }

        public override void ComposeContextMenu()
        {
            ComposeContextMenuFields();
        }
    }
}
