using CECommon.Interfaces;
using Oracle.ManagedDataAccess.Client;
using SolveRia.Interfaces;

namespace SolveRia
{
    /// <summary>
    /// The Oracle server named by a TNS alias (the data source is the alias).
    /// </summary>
    public class DbTypeOracleConnTnsViewModel : DbTypeOracleConnBaseViewModel
    {
        public DbTypeOracleConnTnsViewModel(IRelationalDataBaseSettings dbSettings, OracleConnectionTypes type, OracleConnectionStringBuilder builder, IRelationalDataBaseViewModel parent) : base(dbSettings, type, builder, parent)
        {
        }

        public override string Name => "TNS";
    }
}
