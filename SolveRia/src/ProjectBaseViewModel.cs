/*
 * Exposes a single Project's name, description, path and id for binding inside a settings dialog.
 * ProjectLineViewModel.EditItem wraps a loaded copy of a project in this class. Each setter writes
 * straight through to Item and raises a change only when the value actually differs. BrowseCommand
 * opens a file picker and stores the chosen file in ProjectPath.
 */
using System;
using CECommon.Interfaces;
using CEActRouting.Settings;
using CECommonUI;
using Telerik.Windows.Controls;
using System.IO;

namespace SolveRia
{
    /// <summary>
    /// Project view with controls.
    /// </summary>
    public class ProjectBaseViewModel : TreeViewItemViewModel, ISettingsObjectViewModel
    {
        /// <summary>
        /// Created on first read of BrowseCommand.
        /// </summary>
        private DelegateCommand browseCommand = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectBaseViewModel"/> class.
        /// </summary>
        /// <param name="item">Item</param>
        public ProjectBaseViewModel(Project item)
        {
            // Item is held by reference, so every setter below changes the project passed in.
            Item = item;
        }

        public Project Item { get; set; }
        /// <summary>
        /// Unlike the tree-row rename, this stores the name without trimming or any uniqueness
        /// check.
        /// </summary>
        public override string Name
        {
            get
            {
                return Item.Name;
            }

            set
            {
                // Checking for null first keeps Equals from being called on a null name; a null
                // value replacing a non-null name compares unequal and is stored.
                if (Item.Name == null || !Item.Name.Equals(value))
                {
                    Item.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the user friendly name (Windows Format) for the Project.
        /// </summary>
        public string Description
        {
            get
            {
                return Item.Description;
            }

            set
            {
                if (Item.Description == null || !Item.Description.Equals(value))
                {
                    Item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// Project file location; Browse fills it in.
        /// </summary>
        public string ProjectPath
        {
            get
            {
                return Item.ProjectPath;
            }
            set
            {
                if (Item.ProjectPath == null || !Item.ProjectPath.Equals(value))
                {
                    Item.ProjectPath = value;
                    OnPropertyChanged("ProjectPath");
                }
            }
        }


        /// <summary>
        /// Gets or sets Id of Project.
        /// </summary>
        public Guid Id
        {
            get
            {
                return Item.Id;
            }
            set
            {
                // Guid comparison; setting the same id raises no change.
                if (!Item.Id.Equals(value))
                {
                    Item.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets Browse command.
        /// </summary>
        public DelegateCommand BrowseCommand
        {
            get
            {
                // Built once; can-execute always returns true, so the button is never disabled.
                if (this.browseCommand == null)
                {
                    browseCommand = new DelegateCommand(p => Browse(), p => true);
                }

                return this.browseCommand;
            }
        }

        /// <summary>
        /// Browse file for file location.
        /// </summary>
        protected void Browse()
        {
            var browse = new BrowseHandler();
            browse.DefaultExtension = ".*";
            browse.DefaultFilter = "Brateria configuration Files (.ocf)|*.ocf";

            // prepare path and use existing as initial directory
            if (!string.IsNullOrWhiteSpace(ProjectPath) && Directory.Exists(Path.GetDirectoryName(ProjectPath)))
            {
                // The picker starts in the current file's folder only if that folder still exists;
                // otherwise the picker's own default applies.
                browse.InitialDirectory = Path.GetDirectoryName(ProjectPath);
            }

            // Only a confirmed selection changes ProjectPath, and the setter then raises the
            // change.
            if (browse.OpenFileDialog())
            {
                ProjectPath = browse.SelectedLocation;
            }
        }

        /// <summary>
        /// Project referred to.
        /// </summary>
        public ISettingsObject SettingsObject
        {
            get
            {
                // The same object as Item.
                return Item;
            }
        }
    }
}
