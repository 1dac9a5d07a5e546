/*
 * Wraps the WinForms folder browser and the WPF open and save file dialogs behind one set of
 * properties. The caller sets InitialDirectory, DefaultExtension, DefaultFilter and
 * DefaultFileName, then calls one of the three dialog methods. Each method returns true and stores
 * the chosen path in SelectedLocation when the user confirms. On cancel it returns false and
 * leaves SelectedLocation unchanged.
 */
using Microsoft.Win32;

using System;
using System.IO;
using System.Windows.Forms;

namespace CECommonUI
{
    public class BrowseHandler
    {
        public string InitialDirectory { get; set; }
        public string DefaultExtension { get; set; }
        public string DefaultFilter { get; set; }
        public string DefaultFileName { get; set; }
        /// <summary>
        /// Output of every dialog; FolderBrowserDialog also reads it as the starting folder.
        /// </summary>
        public string SelectedLocation { get; set; }
        public bool FolderBrowserDialog()
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            if (!String.IsNullOrEmpty(this.InitialDirectory))
            {
                // DirectoryInfo.FullName resolves a relative path against the current directory
                // before it is handed to the dialog.
                dlg.SelectedPath = new DirectoryInfo(this.InitialDirectory).FullName;
            }
            dlg.ShowNewFolderButton = true;
            // Assigned after InitialDirectory, so a previously selected location wins as the
            // starting folder.
            if (!String.IsNullOrEmpty(SelectedLocation))
            {
                dlg.SelectedPath = new DirectoryInfo(SelectedLocation).FullName;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.SelectedLocation = dlg.SelectedPath;
                return true;
            }
            return false;
        }
        public bool OpenFileDialog()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            // The dot is added here, so DefaultExtension is given without it. For example, "xml"
            // becomes ".xml".
            dlg.DefaultExt = "." + this.DefaultExtension;
            dlg.Filter = this.DefaultFilter;
            if (!String.IsNullOrEmpty(this.InitialDirectory))
            {
                dlg.InitialDirectory = new DirectoryInfo(this.InitialDirectory).FullName;
            }
            // The WPF dialog returns a nullable bool; only true counts as confirmed.
            if (dlg.ShowDialog() == true)
            {
                this.SelectedLocation = dlg.FileName;
                return true;
            }
            return false;
        }
        public bool SaveFileDialog()
        {
            var dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = "." + this.DefaultExtension;
            dlg.Filter = this.DefaultFilter;
            // Pre-fills the file name box. The open dialog does not use this property.
            dlg.FileName = this.DefaultFileName;
            if (!String.IsNullOrEmpty(this.InitialDirectory))
            {
                dlg.InitialDirectory = new DirectoryInfo(this.InitialDirectory).FullName;
            }
            if (dlg.ShowDialog() == true)
            {
                this.SelectedLocation = dlg.FileName;
                return true;
            }
            return false;
        }
    }
}
