using System.IO;
using CECommon.Interfaces;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Interfaces;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Configuration node below the application node; its children are the accounts of the
    /// configuration, loaded when the node is first expanded.
    /// </summary>
    public class BaseConfigurationViewModel : TreeViewHeaderViewModel, IRelationalDataBaseViewModel
    {
        private DelegateCommand browseCommand;
        private DbTypeSqlServerViewModel database;

        public BaseConfigurationViewModel(CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(true, Properties.Resources.ConfigurationView_Title, parent)
        {
            Icon = "/SolveRia;component/Images/Structure_16.png";
            Settings = settings;
        }

        public CEBaseSettings Settings { get; set; }

        /// <summary>
        /// The folder imports and tests write their files to (FolderSettings.TempFolder).
        /// </summary>
        public string WorkingFolder
        {
            get { return Settings.FolderSettings.TempFolder; }
            set { Settings.FolderSettings.TempFolder = value; OnPropertyChanged("WorkingFolder"); }
        }

        public DelegateCommand BrowseCommand
        {
            get { return browseCommand ??= new DelegateCommand(p => Browse(), p => true); }
        }

        /// <summary>
        /// The SQL Server panel of the product database (DataBaseSettings): its fields write the
        /// connection string and its connection test opens a connection with it.
        /// </summary>
        public DbTypeSqlServerViewModel Database
        {
            get { return database ??= new DbTypeSqlServerViewModel(Settings.DataBaseSettings, RelationalDbTypes.SqlServer, this, false); }
        }

        /// <summary>
        /// Set by the database type panels: false after an edit of the connection, true after a
        /// successful connection test.
        /// </summary>
        public bool IsDatabaseValid { get; set; }

        /// <summary>
        /// The configuration's own database has no preview grid to load.
        /// </summary>
        public void UpdateDataGrid()
        {
        }

        private void Browse()
        {
            var browse = new BrowseHandler();
            if (Directory.Exists(WorkingFolder))
                browse.InitialDirectory = WorkingFolder;
            if (browse.FolderBrowserDialog())
                WorkingFolder = browse.SelectedLocation;
        }

        public override void LoadChildren()
        {
            Children.Clear();
            Children.Add(new BaseAccountsViewModel(Settings, this));
        }
    }
}
