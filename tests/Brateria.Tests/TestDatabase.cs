using System.Security.Cryptography;
using System.Text;
using CECommon;
using CEStructures;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Brateria.Tests
{
    /// <summary>
    /// The local PostgreSQL that .ci/run starts (BRATERIA_TEST_DB overrides the connection string).
    /// Tests that use it run one after another and start from empty tables.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class TestDatabase
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("BRATERIA_TEST_DB") ??
            "Host=127.0.0.1;Database=brateria;Username=brateria;Password=brateria";

        public static SqlDbContext Open(bool clear = false)
        {
            var context = new SqlDbContext(new DbContextOptions<SqlDbContext>()) { ConnString = ConnectionString };
            if (clear)
                context.Database.ExecuteSqlRaw("DELETE FROM \"Services\"; DELETE FROM \"Projects\";");
            return context;
        }

        /// <summary>The connection string as the configuration holds it (see PasswordEncryptor).</summary>
        public static string Encrypt(string text, string passPhrase)
        {
            using Aes aes = Aes.Create();
            aes.Key = PasswordEncryptor.GenerateAPassKey(passPhrase);
            return Convert.ToBase64String(aes.IV.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV)).ToArray());
        }
    }
}
