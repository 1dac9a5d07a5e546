/*
 * Supplies the data source way of naming the Oracle server. Editing the data source, writing the
 * connection string back and clearing the parent's valid flag all come from the base class.
 */
using CECommon.Interfaces;
using Oracle.ManagedDataAccess.Client;
using SolveRia.Interfaces;

namespace SolveRia
{
    /// <summary>
    /// The Oracle server named by its data source (host:port/service).
    /// </summary>
    public class DbTypeOracleConnDataSourceViewModel : DbTypeOracleConnBaseViewModel
    {
        public DbTypeOracleConnDataSourceViewModel(IRelationalDataBaseSettings dbSettings, OracleConnectionTypes type, OracleConnectionStringBuilder builder, IRelationalDataBaseViewModel parent) : base(dbSettings, type, builder, parent)
        {
        }

        public override string Name => "Data source";
    }
}
