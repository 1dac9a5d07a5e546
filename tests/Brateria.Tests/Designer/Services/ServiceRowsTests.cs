/*
 * Checks ReportDataHandler against the test database. SynchronizeService writes or updates a
 * service row for a licensed server, and GetAllServices lists the rows with the active project of
 * each service's kind. Each test starts from a cleared database, and the Database collection keeps
 * the tests from running alongside others on the same database.
 */
using CECommon.Structures;
using CEImport;
using CEImport.Settings;
using CEStructures;
using Xunit;

namespace Brateria.Tests.Designer.Services
{
    // The services screen lists the service rows with their kind's active project and writes a
    // service's row when it is synchronised (only for a licensed server).
    [Collection("Database")]
    public class ServiceRowsTests
    {
        /// <summary>
        /// Shared by all tests; every handler call receives it, rather than the context that
        /// TestDatabase.Open returns.
        /// </summary>
        private static readonly DataBaseSettings Database = new DataBaseSettings { ConnectionString = TestDatabase.ConnectionString };

        [Fact]
        public void SynchronisedServiceIsListedWithItsActiveProject()
        {
            using (var context = TestDatabase.Open(clear: true))
            {
                // An active Import project, which the import service row should be listed with.
                context.Projects.Add(new Projects { Name = "Invoices", IsActive = true, ServiceType = ServiceTypes.Import });
                context.SaveChanges();
            }
            var server = new LicensedServer { Name = "SRV1" };
            var handler = new ReportDataHandler();

            handler.SynchronizeService(Database, new CECommon.Structures.Services(ServiceTypes.CEImportService) { HostName = "SRV1", ServiceIndex = 2, DisplayName = "Import 2" }, server);
            // Same index and a host differing only in case, so this updates the first row instead
            // of adding one. The host stays 'SRV1' and the display name becomes 'Import two'.
            handler.SynchronizeService(Database, new CECommon.Structures.Services(ServiceTypes.CEImportService) { HostName = "srv1", ServiceIndex = 2, DisplayName = "Import two" }, server);
            // A monitor service gives a second row, with no project of its kind.
            handler.SynchronizeService(Database, new CECommon.Structures.Services(ServiceTypes.CEMonitorService) { HostName = "SRV1", ServiceIndex = 1 }, server);

            // Sorted by service type so that the import row comes first, as the asserts expect.
            List<CECommon.Structures.Services> rows = handler.GetAllServices(Database).OrderBy(p => p.ServiceType).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(("SRV1", 2, "Import two", "Invoices"), (rows[0].HostName, rows[0].ServiceIndex, rows[0].DisplayName, rows[0].ActivatedProject.Name));
            Assert.Null(rows[1].ActivatedProject);
            // The active service id is found by host, index and kind, and it equals the import
            // row's id.
            Assert.Equal(rows[0].Id, handler.GetActiveServiceId(Database, "SRV1", 2, ServiceTypes.Import));
        }

        [Fact]
        public void NewServiceRowWaitsTheDefaultPollingIntervalAndAnExistingRowKeepsItsOwn()
        {
            // Opening with clear empties the database; the returned context is not needed.
            TestDatabase.Open(clear: true).Dispose();
            var server = new LicensedServer { Name = "SRV1" };
            var service = new CECommon.Structures.Services(ServiceTypes.CEImportService) { HostName = "SRV1", ServiceIndex = 1 };
            var other = new CECommon.Structures.Services(ServiceTypes.CEImportService) { HostName = "SRV1", ServiceIndex = 2 };
            new ReportDataHandler().SynchronizeService(Database, service, server);
            // Synchronising sets other.Id, which the query below uses to find its row.
            new ReportDataHandler().SynchronizeService(Database, other, server);
            using (var context = TestDatabase.Open())
            {
                context.Services.Single(p => p.Id == other.Id).PollingInterval = 60;
                context.SaveChanges();
            }

            // Re-synchronising an existing row keeps the interval that was changed to 60.
            new ReportDataHandler().SynchronizeService(Database, other, server);

            List<CECommon.Structures.Services> rows = new ReportDataHandler().GetAllServices(Database).OrderBy(p => p.ServiceIndex).ToList();
            // The new row got the default of 300, while the existing one still has 60.
            Assert.Equal(new[] { 300, 60 }, rows.Select(p => p.PollingInterval));
        }

        [Fact]
        public void ServiceOfAnUnlicensedServerIsNotSynchronised()
        {
            TestDatabase.Open(clear: true).Dispose();
            var service = new CECommon.Structures.Services(ServiceTypes.CEImportService) { HostName = "SRV9", ServiceIndex = 1 };

            // A null server counts as unlicensed. The call throws with the host name in the
            // message and, as the next line checks, writes no row.
            Assert.Equal("The server 'SRV9' is not licensed.", Assert.Throws<InvalidOperationException>(() => new ReportDataHandler().SynchronizeService(Database, service, null)).Message);
            Assert.Empty(new ReportDataHandler().GetAllServices(Database));
        }
    }
}
