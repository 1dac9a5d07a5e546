using CECommon.Interfaces;
using Oracle.ManagedDataAccess.Client;
using SolveRia.Interfaces;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Base of the panels that name the Oracle server one way: both edit the data source of the
    /// builder the Oracle panel shares with them.
    /// </summary>
    public abstract class DbTypeOracleConnBaseViewModel : ViewModelBase
    {
        private readonly IRelationalDataBaseSettings dbSettings;
        private readonly OracleConnectionStringBuilder builder;
        private readonly IRelationalDataBaseViewModel parent;

        protected DbTypeOracleConnBaseViewModel(IRelationalDataBaseSettings dbSettings, OracleConnectionTypes type, OracleConnectionStringBuilder builder, IRelationalDataBaseViewModel parent)
        {
            this.dbSettings = dbSettings;
            Type = type;
            this.builder = builder;
            this.parent = parent;
        }

        public OracleConnectionTypes Type { get; }

        public abstract string Name { get; }

        public string DataSource
        {
            get { return builder.DataSource; }
            set
            {
                builder.DataSource = value;
                dbSettings.ConnectionString = builder.ConnectionString;
                OnPropertyChanged("DataSource");
                if (parent != null)
                {
                    parent.IsDatabaseValid = false;
                }
            }
        }
    }
}
