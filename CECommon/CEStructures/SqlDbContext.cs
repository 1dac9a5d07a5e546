using System;
using CECommon.Structures;
using Microsoft.EntityFrameworkCore;

namespace CEStructures
{
    /// <summary>
    /// The product database. The context configures itself from ConnString: SQL Server, or
    /// PostgreSQL when the connection string is in Npgsql's form (Host=...).
    /// </summary>
    public class SqlDbContext : DbContext
    {
        static SqlDbContext()
        {
            // The code stores local times (DateTime.Now) in timestamp columns.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        public SqlDbContext(DbContextOptions<SqlDbContext> options) : base(options)
        {
        }

        public string ConnString { get; set; }

        public DbSet<Services> Services { get; set; }

        public DbSet<Projects> Projects { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (optionsBuilder.IsConfigured)
                return;
            if (ConnString.TrimStart().StartsWith("Host=", StringComparison.OrdinalIgnoreCase))
                optionsBuilder.UseNpgsql(ConnString);
            else
                optionsBuilder.UseSqlServer(ConnString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Services>().ToTable("Services");
            modelBuilder.Entity<Projects>().ToTable("Projects");
        }
    }
}
