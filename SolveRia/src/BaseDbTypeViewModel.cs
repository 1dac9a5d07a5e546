using CECommon.Interfaces;
using SolveRia.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Base of the panels that edit the connection of one relational database type: the
    /// connection test fills TablesList, and the table chosen is previewed by the parent screen.
    /// </summary>
    public abstract class BaseDbTypeViewModel : ViewModelBase
    {
        private bool isBusy;
        private string connectionTestResult;
        private DelegateCommand previewTableCommand;

        protected BaseDbTypeViewModel(IRelationalDataBaseSettings dbSettings, RelationalDbTypes dbType, IRelationalDataBaseViewModel parent, bool showTables)
        {
            DbSettings = dbSettings;
            DbType = dbType;
            Parent = parent;
            ShowTables = showTables;
        }

        public IRelationalDataBaseSettings DbSettings { get; }

        public RelationalDbTypes DbType { get; }

        public IRelationalDataBaseViewModel Parent { get; }

        /// <summary>
        /// The connection test lists the tables and views of the database.
        /// </summary>
        public bool ShowTables { get; }

        public RadObservableCollection<string> TablesList { get; } = new RadObservableCollection<string>();

        public string SelectedTable
        {
            get { return DbSettings.TableName; }
            set
            {
                DbSettings.TableName = value;
                OnPropertyChanged("SelectedTable");
                PreviewTableCommand.InvalidateCanExecute();
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        public string ConnectionTestResult
        {
            get { return connectionTestResult; }
            set { connectionTestResult = value; OnPropertyChanged("ConnectionTestResult"); }
        }

        public DelegateCommand PreviewTableCommand
        {
            get
            {
                if (previewTableCommand == null)
                    previewTableCommand = new DelegateCommand(p => PreviewTable(), p => !string.IsNullOrWhiteSpace(SelectedTable));
                return previewTableCommand;
            }
        }

        public abstract void PreviewTable();

        /// <summary>
        /// Shows the settings again after they changed elsewhere.
        /// </summary>
        public abstract void UpdateView();
    }
}
