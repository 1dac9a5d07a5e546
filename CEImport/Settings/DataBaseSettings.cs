using CEStructures;
using Microsoft.EntityFrameworkCore;

namespace CEImport.Settings
{
    /// <summary>
    /// The product database the services report to. Members come with the parts that use them.
    /// </summary>
    public class DataBaseSettings
    {
        public string ConnectionString { get; set; }

        public SqlDbContext CreateContext()
        {
            return new SqlDbContext(new DbContextOptions<SqlDbContext>()) { ConnString = ConnectionString };
        }
    }
}
