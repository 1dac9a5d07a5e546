/*
 * Wraps one BaseDataset as an editable tree node. Each settings property reads straight from
 * Database and writes back to it, raising a change notification only when the value differs.
 * IsConnected, IsBusy and BusyContent live only in the view model. Both commands are built lazily
 * on first read: Browse is left to subclasses, while EditDictionary turns the connection string
 * into a file path and opens that file through the shell. Changing ConnectionString re-checks
 * whether EditDictionary may run, which keeps the setter and the command's predicate in step.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.IO;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public abstract class BaseDatasetViewModel : TreeViewItemViewModel, ISettingsObjectViewModel, IDisposable
    {
        /// <summary>
        /// Held only here, not in Database; its setter raises a notification even when the value is
        /// unchanged.
        /// </summary>
        bool isConnected = false;
        public bool IsConnected
        {
            get { return isConnected; }
            set
            {
                isConnected = value; OnPropertyChanged("IsConnected");
            }
        }
        DelegateCommand browseCommand;
        bool isBusy = false;
        string busyContent = "";

        /// <summary>
        /// Every wrapped property dereferences Database, so a null dataset makes those getters
        /// throw.
        /// </summary>
        public BaseDatasetViewModel(BaseDataset database)
        {
            Database = database;
        }

        public BaseDataset Database { get; set; }

        public virtual string ConnectionString
        {
            get
            {
                return Database.ConnectionString;
            }
            set
            {
                // A null stored string always counts as a change, so the first write goes through
                // even when value is null too; otherwise a case-sensitive string.Equals decides.
                if (Database.ConnectionString == null || !Database.ConnectionString.Equals(value))
                {
                    Database.ConnectionString = value; OnPropertyChanged("ConnectionString");
                    // The Edit Dictionary predicate reads ConnectionString, so it must be
                    // re-queried after a change; reading the property here also creates the
                    // command if it does not exist yet.
                    EditDictionaryCommand.InvalidateCanExecute();
                }
            }
        }

        public string IgnoreChars
        {
            get
            {
                return Database.IgnoreChars;
            }
            set
            {
                // String != compares contents, so writing an equal string, or null over null,
                // raises nothing.
                if (Database.IgnoreChars != value)
                {
                    Database.IgnoreChars = value; OnPropertyChanged("IgnoreChars");
                }
            }
        }
        public bool IsIgnoreSpaces
        {
            get
            {
                return Database.IsIgnoreSpaces;
            }
            set
            {
                if (Database.IsIgnoreSpaces != value)
                {
                    Database.IsIgnoreSpaces = value; OnPropertyChanged("IsIgnoreSpaces");
                }
            }
        }
        public bool IsIgnoreCase
        {
            get
            {
                return Database.IsIgnoreCase;
            }
            set
            {
                if (Database.IsIgnoreCase != value)
                {
                    Database.IsIgnoreCase = value; OnPropertyChanged("IsIgnoreCase");
                }
            }
        }
        public string Description
        {
            get
            {
                return Database.Description;
            }
            set
            {
                if (Database.Description == null || !Database.Description.Equals(value))
                {
                    Database.Description = value; OnPropertyChanged("Description");
                }
            }
        }
        public Guid Id
        {
            get { return Database.Id; }
            set
            {
                // Guid.Equals compares values, so assigning the same id again raises no
                // notification.
                if (!Database.Id.Equals(value))
                { Database.Id = value; OnPropertyChanged("Id"); }
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { if (isBusy != value) { isBusy = value; OnPropertyChanged("IsBusy"); } }
        }
        public string BusyContent
        {
            get { return busyContent; }
            set { if (busyContent != value) { busyContent = value; OnPropertyChanged("BusyContent"); } }
        }

        protected abstract void Browse();

        /// <summary>
        /// The predicate is constant true, so browsing is always enabled; each execution calls the
        /// subclass's Browse.
        /// </summary>
        public DelegateCommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                {
                    browseCommand = new DelegateCommand(
                        p => { Browse(); },
                        p => { return true; });
                }
                return browseCommand;
            }
        }

        DelegateCommand editDictionaryCommand;
        public DelegateCommand EditDictionaryCommand
        {
            get
            {
                if (editDictionaryCommand == null)
                {
                    // Enabled only while ConnectionString holds non-whitespace text; the
                    // ConnectionString setter invalidates this check.
                    editDictionaryCommand = new DelegateCommand(
                        p => { EditDictionary(); },
                        p => { return !string.IsNullOrWhiteSpace(ConnectionString); });
                }
                return editDictionaryCommand;
            }
        }

        /// <summary>
        /// Returns the same Database reference, so edits through the settings interface and through
        /// this view model reach one object.
        /// </summary>
        public CECommon.Interfaces.ISettingsObject SettingsObject => Database;

        void EditDictionary()
        {
            // The stored string goes through ParseRelativePath together with the loaded
            // configuration id, and only the result is tested and opened.
            string connectionString = CEActRouting.Settings.ProjectsCollection.ParseRelativePath(ConnectionString, CECommon.Global.LoadedConfigId);
            if (!string.IsNullOrWhiteSpace(connectionString) && File.Exists(connectionString))
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = connectionString,
                    UseShellExecute = true
                };
                // UseShellExecute makes the operating system open the file with the application
                // associated with its extension.
                System.Diagnostics.Process.Start(startInfo);
            }
            else
            {
                // Reached both for a blank resolved path and for a path with no file behind it.
                CECommonUI.MessageHandler.SendPopupError.Invoke(Resources.Message_Error_FileNotFound_Title, Resources.Message_Error_DictionaryFileNotFound);
            }
        }
    }
}
