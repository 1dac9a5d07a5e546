using CECommon.Interfaces;
using CEStructures;
using Microsoft.EntityFrameworkCore;

namespace CEImport.Settings
{
    /// <summary>
    /// The product database the services report to, which the configuration screen's SQL Server
    /// panel edits. Members come with the parts that use them.
    /// </summary>
    public class DataBaseSettings : IRelationalDataBaseSettings
    {
        public string ConnectionString { get; set; }

        /// <summary>
        /// The product database is SQL Server, and has no Oracle connection or table of its own.
        /// </summary>
        public RelationalDbTypes DbType { get; set; }

        public OracleConnectionTypes OracleConnectionType { get; set; }

        public string OracleSchema { get; set; }

        public string TableName { get; set; }

        public SqlDbContext CreateContext()
        {
            return new SqlDbContext(new DbContextOptions<SqlDbContext>()) { ConnString = ConnectionString };
        }
    }
}
