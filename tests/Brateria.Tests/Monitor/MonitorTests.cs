/*
 * Tests the monitor service against the test database: the worker start and the loader that picks
 * the connection string and log folder. It also covers the repository that reads and resets the
 * pending start, stop, restart and abort flags, and the orchestrator that syncs each service's
 * state and runs one pending action per service through an IServiceController. FakeController
 * records each call as "action id", reports the services in Running as running and throws for
 * those in Failing. Each Services row is saved through Add at once, so its Id is set before use.
 */
using CECommon.Structures;
using CEMonitor;
using CEMonitor.ServiceManagement;
using CEMonitorService;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Brateria.Tests.Monitor
{
    [Collection("Database")]
    public class MonitorTests
    {
        /// <summary>
        /// The loader tests add rows under this host name so the loader treats them as the local
        /// machine's rows.
        /// </summary>
        private static readonly string Host = MonitorConfigurationLoader.GetLocalHostName();

        /// <summary>
        /// The connection string is stored encrypted with a pass phrase, and the loader returns it
        /// decrypted, as asserted below. An empty LogFolder setting leaves the choice of folder to
        /// the database.
        /// </summary>
        private static IConfiguration Config(string logFolder = "") => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:0:global"] = TestDatabase.Encrypt(TestDatabase.ConnectionString, "PASS_PHRASE_PLACEHOLDER"),
                ["MonitorSettings:LogFolder"] = logFolder
            }).Build();

        private static Services Add(Services service)
        {
            using var context = TestDatabase.Open();
            context.Services.Add(service);
            context.SaveChanges();
            return service;
        }

        [Fact]
        public async Task WorkerStartRefusedOffWindows()
        {
            var worker = new MonitorWorker(NullLogger<MonitorWorker>.Instance, Config(), new MonitorServiceOptions());
            await worker.StartAsync(CancellationToken.None);
            // StartAsync itself returns normally; the refusal surfaces when ExecuteTask is
            // awaited.
            await Assert.ThrowsAsync<PlatformNotSupportedException>(() => worker.ExecuteTask!);
        }

        [Fact]
        public void LoaderPicksLogFolderByOrder()
        {
            // Opening with clear: true and disposing at once leaves an empty database.
            TestDatabase.Open(clear: true).Dispose();
            var loader = new MonitorConfigurationLoader(Config());
            // With no Services row for this host, loading fails with a message containing "does
            // not exist".
            Assert.Contains("does not exist", Assert.Throws<InvalidOperationException>(() => loader.Load()).Message);

            Add(new Services { HostName = Host, ServiceIndex = 1, ServiceType = ServiceTypes.Monitor });
            // The row exists, but nothing gives a log folder yet: not the row, not an active
            // project and not the settings.
            Assert.Contains("No log folder", Assert.Throws<InvalidOperationException>(() => loader.Load()).Message);

            using (var context = TestDatabase.Open())
            {
                context.Projects.Add(new CEStructures.Projects { IsActive = true, LogFolder = "/logs/project" });
                context.SaveChanges();
            }
            // An active project's log folder is used when no service row for the host has one.
            Assert.Equal("/logs/project", loader.Load().LogFolder);
            Add(new Services { HostName = Host.ToUpper(), ServiceIndex = 2, ServiceType = ServiceTypes.Import, LogFolder = "/logs/import" });
            // A second row for the same host, written in upper case, has its own LogFolder, and
            // that folder now wins over the project's. The host match therefore ignores case.
            Assert.Equal("/logs/import", loader.Load().LogFolder);
            Assert.Equal(TestDatabase.ConnectionString, loader.Load().ConnectionString);
            // A LogFolder in the settings wins over anything in the database.
            Assert.Equal("/logs/setting", new MonitorConfigurationLoader(Config("/logs/setting")).Load().LogFolder);
        }

        [Fact]
        public async Task RepositoryActionsAndFlags()
        {
            TestDatabase.Open(clear: true).Dispose();
            var repository = new ServiceActionRepository(TestDatabase.ConnectionString);
            var monitor = Add(new Services { HostName = "h1", ServiceIndex = 1, ServiceType = ServiceTypes.MonitorService });
            var pending = Add(new Services { HostName = "h1", ServiceIndex = 2, IsRestartPending = true });
            Add(new Services { HostName = "h2", ServiceIndex = 2, IsStartPending = true });

            // Only the flagged row of host h1 is returned; the h2 row with a start flag is left
            // out.
            Assert.Equal(new[] { pending.Id }, (await repository.GetServicesWithPendingActionsAsync("h1")).Select(s => s.Id));
            await repository.ResetServiceActionPropertyAsync(pending.Id, nameof(Services.IsRestartPending));
            Assert.Empty(await repository.GetServicesWithPendingActionsAsync("h1"));
            // Resetting throws for a property that is not an action flag and for an Id with no
            // row.
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.ResetServiceActionPropertyAsync(pending.Id, nameof(Services.HostName)));
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.ResetServiceActionPropertyAsync(-1, nameof(Services.IsStopPending)));

            // UpdateService matches host and index: h2 has no index 1, so it returns false, while
            // h1 index 1 is updated.
            Assert.False(repository.UpdateService("h2", 1, "/logs"));
            Assert.True(repository.UpdateService("h1", 1, "/logs"));
            await repository.UpdateServiceStateAsync(pending.Id, ServiceStates.Polling);
            var rows = await repository.GetAllServicesForServerAsync("h1");
            // The monitor row ends up with the new log folder and the state Starting, and the
            // pending row holds the state written above.
            Assert.Equal(("/logs", ServiceStates.Starting), (rows.Single(s => s.Id == monitor.Id).LogFolder, rows.Single(s => s.Id == monitor.Id).State));
            Assert.Equal(ServiceStates.Polling, rows.Single(s => s.Id == pending.Id).State);
        }

        [Fact]
        public async Task OrchestratorSyncsStatesThenRunsOneActionEach()
        {
            TestDatabase.Open(clear: true).Dispose();
            var repository = new ServiceActionRepository(TestDatabase.ConnectionString);
            // Stored as Stopped, but the controller reports this service as running; the sync
            // writes Running back.
            var running = Add(new Services { HostName = "h", ServiceIndex = 1, State = ServiceStates.Stopped });
            var stopStart = Add(new Services { HostName = "h", ServiceIndex = 2, State = ServiceStates.Running, IsStopPending = true, IsStartPending = true });
            var abort = Add(new Services { HostName = "h", ServiceIndex = 3, State = ServiceStates.Stopped, IsAbortPending = true });
            var restart = Add(new Services { HostName = "h", ServiceIndex = 4, State = ServiceStates.Stopped, IsRestartPending = true });
            var controller = new FakeController { Running = { running.Id, stopStart.Id }, Failing = { abort.Id, restart.Id } };
            var errors = new List<string>();

            await new ServiceActionOrchestrator(repository, controller, _ => { }, _ => { }, (m, _) => errors.Add(m))
                .CheckAndExecuteServiceActionsAsync("h");

            var rows = (await repository.GetAllServicesForServerAsync("h")).ToDictionary(s => s.Id);
            Assert.Equal(ServiceStates.Running, rows[running.Id].State);
            // One action per service in a pass. stopStart is stopped but not started, so its start
            // flag stays. The abort row gets an abort. The restart row, stopped and not running,
            // gets a start call. The running row gets no call.
            Assert.Equal(new[] { "stop " + stopStart.Id, "abort " + abort.Id, "start " + restart.Id }, controller.Calls);
            Assert.False(rows[stopStart.Id].IsStopPending);
            Assert.True(rows[stopStart.Id].IsStartPending);
            // The abort and the restart both throw. The abort flag is cleared anyway, while the
            // restart flag stays set, and both failures reach the error callback.
            Assert.False(rows[abort.Id].IsAbortPending);
            Assert.True(rows[restart.Id].IsRestartPending);
            Assert.Equal(2, errors.Count);
        }

        private sealed class FakeController : IServiceController
        {
            public HashSet<int> Running { get; } = new();
            public HashSet<int> Failing { get; } = new();
            public List<string> Calls { get; } = new();

            private Task Act(string action, Services service)
            {
                Calls.Add(action + " " + service.Id);
                // The call is recorded first. For a failing Id the throw happens during the call
                // itself, not inside a returned task.
                return Failing.Contains(service.Id) ? throw new InvalidOperationException("refused") : Task.CompletedTask;
            }

            public Task StartServiceAsync(Services service) => Act("start", service);
            public Task StopServiceAsync(Services service) => Act("stop", service);
            public Task AbortServiceAsync(Services service) => Act("abort", service);
            public string GetServiceName(Services service) => "svc" + service.Id;
            public Task<bool> IsServiceRunningAsync(Services service) => Task.FromResult(Running.Contains(service.Id));
        }
    }
}
