/*
 * An abstract tree node view model that edits a chain of folders, each tied to a content type, for
 * an export destination. It holds the available content types, the export settings, the folder
 * item view models and the selected folder. Subclasses supply SelectedContentType, AddFolder and
 * RefreshFolder. Selecting a folder copies its content type into SelectedContentType and raises
 * change notices for the properties derived from it. Setting ContentTypes adds a "{Name}" field
 * link where one is missing and checks that every folder's content type is still in the list.
 * Deleting a folder rebuilds the tree through RefreshFolder(0).
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Telerik.Windows.Controls;

namespace CECommonUI
{
    public abstract class BaseFolderTreeViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Gives DeleteFolder the destination whose Folder it clears when a top-level folder is
        /// removed.
        /// </summary>
        private IExportSettings baseSettings;
        /// <summary>
        /// Set from outside through FolderTreeViewItems; the ContentTypes setter reads it to check
        /// folder content types.
        /// </summary>
        private     List<BaseFolderTreeItemViewModel> folderTreeViewItems;
        private List<ICEContentType> contentTypes;
        private DelegateCommand addFolderCommand;
        private DelegateCommand deleteFolderCommand;
        /// <summary>
        /// Changes only through the SelectedFolder setter, which refuses null and folders without a
        /// BaseFolder.
        /// </summary>
        private BaseFolderTreeItemViewModel selectedFolder;


        /// <summary>
        /// The Icon is fixed here, and the base is built with an empty name and the second argument
        /// false.
        /// </summary>
        public BaseFolderTreeViewModel(List<ICEContentType> contentTypes, TreeViewItemViewModel parent, IExportSettings settings)
            : base(parent, false, "")
        {
            this.contentTypes = contentTypes;
            this.baseSettings = settings;
            this.Icon = "/CECommonUI;component/Images/Structure_16.png";
        }
        public List<BaseFolderTreeItemViewModel> FolderTreeViewItems
        {
            get
            {
                return folderTreeViewItems;
            }
            set 
            { 
                folderTreeViewItems = value;
            }
        }
        public IExportSettings BaseSettings
        {
            get { return baseSettings; }
        }
        public List<ICEContentType> ContentTypes
        {
            get { return this.contentTypes; }
            set 
            {
                this.contentTypes = value;
                // A content type with FieldLinks [A, B] becomes [{Name}, A, B]. One that already
                // has a "{Name}" link is left as it is, so setting the list again adds no
                // duplicates.
                foreach (ICEContentType ct in ContentTypes)
                {
                    if (!ct.FieldLinks.Exists(p => p.Name.Equals("{Name}")))
                    {
                        FieldLink fl = new FieldLink("{Name}", "");
                        fl.IsRequired = true;
                        fl.IsMapped = false;
                        ct.FieldLinks.Insert(0, new FieldLink(fl.Name, fl.Value));

                    }
                }
                // Each folder item's chain is walked through its Folder links until null. The
                // check stops at the first folder whose content type name is not in the new list.
                if (FolderTreeViewItems != null)
                {
                    foreach (BaseFolderTreeItemViewModel item in FolderTreeViewItems)
                    {
                        ICEFolder folder = item.BaseFolder;
                        while (folder != null)
                        {
                            if (!contentTypes.Any(p => p.Name.Equals(folder.ContentType.Name)))
                            {
                                // After this error only ContentTypesStringList is notified and the
                                // setter returns, so SelectedContentTypeString gets no change
                                // notice on this path.
                                MessageHandler.SendError(String.Format("Save folder content type '{0}' cannot be found", folder.ContentType.Name));
                                OnPropertyChanged("ContentTypesStringList");
                                return;
                            }
                            folder = folder.Folder;
                        }
                    }
                }
                OnPropertyChanged("ContentTypesStringList");
                OnPropertyChanged("SelectedContentTypeString");
            }
        }
        public List<string> ContentTypesStringList
        {
            // Builds a new list of names in ContentTypes order on every read. It returns null, not
            // an empty list, while ContentTypes is null.
            get 
            { 
                if (ContentTypes != null)
                {
                    List<string> list = new List<string>();
                    foreach (ICEContentType item in ContentTypes)
                    {
                        list.Add(item.Name);
                    }
                    return list; 
                }
                return null;
            }
            // Writes are ignored; the list is always derived from ContentTypes.
            set {}
        }
        public abstract ICEContentType SelectedContentType { get; set; }
        public string SelectedContentTypeString
        { 
            get
            {
                if (SelectedContentType != null)
                {
                    return SelectedContentType.Name;
                }
                return null;
            }
            set
            {
                // Names are matched exactly. An unknown name leaves the selection and notices
                // unchanged, and with duplicate names the first match is used.
                if (ContentTypes.Any(p => p.Name.Equals(value)))
                {
                    SelectedContentType = ContentTypes.First(p => p.Name.Equals(value));
                    OnPropertyChanged("SelectedContentTypeString");

                }
            }
        }

        public BaseFolderTreeItemViewModel SelectedFolder
        {
            get
            {
                return selectedFolder;
            }

            set
            {
                // A null folder or one without a BaseFolder is ignored, so the previous selection
                // stays.
                if (value != null && value.BaseFolder != null)
                {
                    selectedFolder = value;
                    // The content type follows the folder. SelectedFieldMapping and
                    // SelectedContentTypeString are derived values, so they are notified here as
                    // well.
                    SelectedContentType = SelectedFolder.BaseFolder.ContentType;
                    OnPropertyChanged("SelectedFolder");
                    OnPropertyChanged("SelectedFieldMapping");
                    OnPropertyChanged("SelectedContentTypeString");
                }
            }
        }

        public BaseFieldMappingsViewModel SelectedFieldMapping
        {
            get
            {
                // Reads the selected folder's mapping view model each time. It is null until a
                // folder is selected.
                if (selectedFolder != null)
                {
                    return SelectedFolder.FolderFieldMappingsVM;
                }
                return null;
            }
            // Writes are ignored; the value always comes from the selected folder.
            set { }
        }
        public IEnumerable<KeyValuePair<string, string>> MessageFieldsList
        {
            get
            {
                // Yields value and description pairs for every member of the enum, built anew on
                // each read.
                return EnumHelper.GetAllValuesAndDescriptions<CEFieldsImportMessageArchive>();

            }
        }
        public IEnumerable<KeyValuePair<string, string>> ArchivingFieldsList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<CEFieldsArchivingValues>();
            }
        }
        public DelegateCommand DeleteFolderCommand
        {
            get
            {
                // Created on first read and cached. It can always execute, and the action calls
                // DeleteFolder.
                if (deleteFolderCommand == null)
                {
                    deleteFolderCommand = new DelegateCommand(p => { DeleteFolder(); }, p => { return true; });
                }
                return deleteFolderCommand;
            }
        }
        public DelegateCommand AddFolderCommand
        {
            get
            {
                // Created lazily like DeleteFolderCommand. It can always execute and hands off to
                // the subclass's AddFolder.
                if (addFolderCommand == null)
                {
                    addFolderCommand = new DelegateCommand(p => { AddFolder(); }, p => { return true; });
                }
                return addFolderCommand;
            }
        }

        public abstract void AddFolder();
        /// <summary>
        /// Does nothing without a selected folder. A nested folder is removed through its parent's
        /// BaseFolder.RemoveChildFolder; a top-level folder is removed by clearing the
        /// destination's Folder.
        /// </summary>
        private void DeleteFolder()
        {
            if (this.SelectedFolder == null)
            {
                return;
            }
            if (this.SelectedFolder.Parent is BaseFolderTreeItemViewModel)
            {
                (this.SelectedFolder.Parent as BaseFolderTreeItemViewModel).BaseFolder.RemoveChildFolder();
            }
            else
            {
                BaseSettings.IDestination.Folder = null;
            }
            // The folder structure has changed, so the subclass rebuilds the tree starting from
            // level 0.
            RefreshFolder(0);
            MessageHandler.SendMessage("Folder removed");
        }

        public abstract void RefreshFolder(int selectedFolderLvl);
    }
}
