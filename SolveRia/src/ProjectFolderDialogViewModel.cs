/*
 * Collects a parent folder and a project name for a new project directory. Save is allowed only
 * when both are filled in and the combined path does not exist yet. Setting either property raises
 * CanSave as well, so bound controls re-check it. SaveProjectFolder checks CanSave again, creates
 * the directory and closes the window.
 */
using System;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using static CECommonUI.MessageHandler;

namespace SolveRia
{
    public class ProjectFolderDialogViewModel : ViewModelBase
    {
        public ProjectFolderDialogViewModel()
        {}

        private string projectsFolder;
        public string ProjectsFolder
        {
            get => projectsFolder;
            set
            {
                projectsFolder = value;
                OnPropertyChanged(nameof(ProjectsFolder));
                OnPropertyChanged(nameof(CanSave));
            }
        }

        private string projectName;
        public string ProjectName
        {
            get => projectName;
            set
            {
                projectName = value;
                OnPropertyChanged(nameof(ProjectName));
                OnPropertyChanged(nameof(CanSave));
            }
        }
        
        public bool CanSave
        {
            get
            {
                // The check hits the disk on each read. For example, folder C:\Projects and name
                // Demo allow saving only while C:\Projects\Demo is absent.
                return !string.IsNullOrWhiteSpace(projectsFolder) && !string.IsNullOrWhiteSpace(this.ProjectName) && !System.IO.Directory.Exists(System.IO.Path.Combine(this.ProjectsFolder, this.ProjectName));
            }
        }

        private DelegateCommand browseProjectsFolderCommand;
        public DelegateCommand BrowseProjectsFolderCommand
        {
            get
            {
                if (browseProjectsFolderCommand == null)
                {
                    browseProjectsFolderCommand = new DelegateCommand(p => this.BrowseFolder(), p => true);
                }
                return browseProjectsFolderCommand;
            }
        }
        private void BrowseFolder()
        {
            var bh = new BrowseHandler();
            // The dialog starts in the current folder only when that folder exists. If the user
            // cancels, ProjectsFolder keeps its value.
            if (!string.IsNullOrWhiteSpace(ProjectsFolder) && System.IO.Directory.Exists(ProjectsFolder))
                bh.InitialDirectory = ProjectsFolder;
            if (bh.FolderBrowserDialog())
            {
                this.ProjectsFolder = bh.SelectedLocation;
            }
        }

        public void SaveProjectFolder(RadWindow w)
        {
            // This is checked again here because the folder may have been created after the button
            // was enabled.
            if (!CanSave)
                return;

            // If creating the directory fails, for example because of invalid characters or denied
            // access, the window stays open and the error text is shown in a popup.
            try
            {
                // Create project directory
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.ProjectsFolder, this.ProjectName));

                w.DialogResult = true;
                w.Close();
            }
            catch (Exception ex)
            {
                SendPopupError(SolveRia.Properties.Resources.Message_ProjectFolder_Title, string.Format(SolveRia.Properties.Resources.Message_Error_ProjectFolderInvalid, ex.Message));
            }
        }

    }
}
