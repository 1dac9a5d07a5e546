/*
 * Binds a file system account's import settings to the editor. Each property reads and writes a
 * field of the shared Account settings and then raises its own change notice. The browse command
 * fills the import folder from a folder dialog. The folder lives in the account's HostName field,
 * so ImportRootFolder and HostName always hold the same value.
 */
using System;
using CEImport.Settings;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Editor of a file system account: the folder files are imported from (stored in HostName)
    /// and which of its files are taken.
    /// </summary>
    public class AccountTypeFileSystemViewModel : AccountTypeBaseViewModel
    {
        /// <summary>
        /// Created on the first read of BrowseFolderCommand and reused after that.
        /// </summary>
        private DelegateCommand browseFolderCommand;

        public AccountTypeFileSystemViewModel(BaseAccountSettings account, AccountTypes accountType) : base(account, accountType)
        {
        }

        /// <summary>
        /// The name shown is the account type's enum member name, not a name stored on the account.
        /// </summary>
        public override string Name { get { return AccountType.ToString(); } }

        public string ImportRootFolder
        {
            get { return Account.HostName; }
            set
            {
                // Writes HostName directly, so anything else that reads the account's HostName
                // sees the folder chosen here.
                Account.HostName = value;
                OnPropertyChanged("ImportRootFolder");
            }
        }

        public string FileNamePattern
        {
            get { return Account.FileNamePattern; }
            set
            {
                Account.FileNamePattern = value;
                OnPropertyChanged("FileNamePattern");
            }
        }

        public bool ImportRecursive
        {
            get { return Account.ImportRecursive; }
            set
            {
                Account.ImportRecursive = value;
                OnPropertyChanged("ImportRecursive");
            }
        }

        public bool PreventImpFile
        {
            get { return Account.PreventImpFile; }
            set
            {
                Account.PreventImpFile = value;
                OnPropertyChanged("PreventImpFile");
            }
        }

        public bool PreventErrFile
        {
            get { return Account.PreventErrFile; }
            set
            {
                Account.PreventErrFile = value;
                OnPropertyChanged("PreventErrFile");
            }
        }

        public DelegateCommand BrowseFolderCommand
        {
            get
            {
                // Always executable; later reads return the same instance.
                browseFolderCommand ??= new DelegateCommand(p => BrowseFolder(), p => true);
                return browseFolderCommand;
            }
        }

        /// <summary>
        /// The dialog starts in the current folder when it exists; cancelling keeps the folder.
        /// </summary>
        private void BrowseFolder()
        {
            CECommonUI.BrowseHandler bh = new();
            // A blank path or a folder that does not exist leaves the dialog at its own default
            // start folder.
            if (!String.IsNullOrWhiteSpace(ImportRootFolder) && System.IO.Directory.Exists(ImportRootFolder))
            {
                bh.InitialDirectory = ImportRootFolder;
            }
            if (bh.FolderBrowserDialog())
            {
                // Going through the property setter raises the ImportRootFolder notice, so the
                // bound field shows the new path.
                ImportRootFolder = bh.SelectedLocation;
            }
        }
    }
}
