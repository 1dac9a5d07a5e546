/*
 * Builds the checkable folder tree for a mail account import's folder picker and writes the
 * checked folders back to the account. RefreshFolders first normalizes the account's folder names
 * through its alias methods. It then groups folder paths under top-level nodes by their first
 * segment, drawing on the known folder list, the selected folders the user chooses to keep, and
 * the stored folders. Finally it checks the node for each selected path. UpdateAccount replaces
 * the account's selected folders with whatever is checked in the tree at the moment it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TreeViewItemViewModels = CECommonUI.TreeViewItemViewModel;

namespace SolveRia
{
    //Class for handling the mailfolders combobox for mailaccounts imports
    public class MailAccountFoldersViewModel : TreeViewItemViewModels
    {
        private CEImport.Settings.BaseAccountSettings account;
        private CEImport.Settings.MailFolder selectedFolder;
        private Telerik.Windows.Data.RadObservableCollection<MailAccountFolderItemViewModel> folders;
        /// <summary>
        /// Nothing is loaded here; the tree stays empty until RefreshFolders runs.
        /// </summary>
        public MailAccountFoldersViewModel(CEImport.Settings.BaseAccountSettings account, List<string> foldersList, bool addDefault)
        {
            this.account = account;
            AddDefault = addDefault;
        }

        public CEImport.Settings.MailFolder SelectedFolder
        {
            get { return selectedFolder; }
            set
            {
                selectedFolder = value;
                OnPropertyChanged(nameof(SelectedFolder));
            }
        }
        public bool AddDefault { get; set; }

        /// <summary>
        /// Created on first read, so RefreshFolders and UpdateAccount work on the same collection
        /// the view binds to.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<MailAccountFolderItemViewModel> Folders
        {
            get
            {
                if (folders == null)
                {
                    folders = new Telerik.Windows.Data.RadObservableCollection<MailAccountFolderItemViewModel>();
                }
                return folders;
            }
        }

        public void RefreshFolders()
        {
            Folders.Clear();
            if (AddDefault)
            {
                Folders.Add(new MailAccountFolderItemViewModel(this, CEImport.Settings.MailFolder.DefaultFolder, 0));
            }

            //Update all mailfolders before looping, because otherwise the items will not check out properly.
            for (var i = 0; i < account.AllMailFolders.Count; i++)
            {
                // The lists are rewritten in place, so a refresh changes the account's own folder
                // names.
                account.AllMailFolders[i] = account.UpdateFolderNameByAlias(account.AllMailFolders[i]);
            }
            for (var i = 0; i < account.MailFolders.Count; i++)
            {
                account.MailFolders[i] = account.UpdateFolderNameByAlias(account.MailFolders[i]);
            }

            account.UpdateMailFolderAliases(account);

            // Paths use '/' between levels and '§§§' for a slash inside one name. For example,
            // "A§§§B/Inbox" is grouped under a top-level node named "A/B", matched
            // case-insensitively, and the full path is handed to that node to build its children.
            foreach (var f in account.AllMailFolders.Where(p => !string.IsNullOrWhiteSpace(p)))
            {
                if (!Folders.Any(p => p.FolderName.Equals(f.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)))
                {
                    Folders.Add(new MailAccountFolderItemViewModel(this, f, 0));
                }
                else
                {
                    Folders.First(p => p.FolderName.Equals(f.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)).UpdateChildren(f);
                }
            }

            // Loops over a copy because confirming a removal deletes the entry from
            // account.MailFolders. A folder the user keeps is still placed in the tree so it can
            // stay checked.
            foreach (var f in account.MailFolders.ToList())
            {
                if (!account.AllMailFolders.Any(p => p.Equals(f, StringComparison.InvariantCultureIgnoreCase)))
                {
                    CECommonUI.MessageHandler.SendError(string.Format(Properties.Resources.Message_RemoveMailFolder, f));
                    if (CECommonUI.MessageHandler.SendConfirm(Properties.Resources.Message_Folders_Title, string.Format(Properties.Resources.Message_RemoveMailFolder, f)))
                    {
                        account.MailFolders.Remove(f);
                    }
                    else
                    {
                        if (!Folders.Any(p => p.FolderName.Equals(f.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)))
                        {
                            Folders.Add(new MailAccountFolderItemViewModel(this, f, 0));
                        }
                        else
                        {
                            Folders.First(p => p.FolderName.Equals(f.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)).UpdateChildren(f);
                        }
                    }
                }
            }

            // Distinct keys keep the same stored path from being handed to the tree twice.
            foreach (var v in account.GetStoredMailFolders(account).Select(p => p.Key).Distinct())
            {
                if (!Folders.Any(p => p.FolderName.Equals(v.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)))
                {
                    Folders.Add(new MailAccountFolderItemViewModel(this, v, 0));
                }
                else
                {
                    Folders.First(p => p.FolderName.Equals(v.Split('/')[0].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase)).UpdateChildren(v);
                }
            }

            //bash the previously stored mailfolders on the folders
            foreach (var fullFolderNames in account.MailFolders)
            {
                // The local 'folders' holds the path segments and hides the field of the same
                // name.
                var folders = fullFolderNames.Split('/');
                MailAccountFolderItemViewModel parentFolder = null;
                var currentFolderSet = Folders.ToList();
                // Walks down one level per segment. For example, "Inbox/Archive" finds the
                // top-level Inbox node, then its Archive child, and that child is the node that
                // gets checked.
                for (var j = 0; j < folders.Length; j++)
                {
                    parentFolder = currentFolderSet.FirstOrDefault(p => p.FolderName.Equals(folders[j].Replace("§§§", "/"), StringComparison.InvariantCultureIgnoreCase));
                    currentFolderSet = parentFolder != null ? parentFolder.Children.Select(p => p as MailAccountFolderItemViewModel).ToList() : null;
                }
                if (parentFolder != null)
                {
                    parentFolder.IsCheckedNoTrigger = true;
                }
            }
        }

        /// <summary>
        /// Clears first, so the account ends up holding only the checked folders, in the order of
        /// the top-level nodes.
        /// </summary>
        internal protected void UpdateAccount()
        {
            account.MailFolders.Clear();
            foreach (var folder in Folders)
            {
                account.MailFolders.AddRange(folder.GetCheckedItems());
            }
        }
    }
}
