/*
 * Reads and updates Services rows on behalf of monitor commands. Each method opens its own
 * SqlDbContext through CreateDbContext, does one query or one save, and disposes the context
 * before returning. Nothing is shared between calls except the connection string. Reads use
 * no-tracking queries. Updates load the row by key or by filter so that changes are saved onto a
 * tracked entity.
 */
using System.Reflection;
using CECommon.Structures;
using CEStructures;
using Microsoft.EntityFrameworkCore;

namespace CEMonitor.ServiceManagement;

/// <summary>
/// Data-access boundary for Service Manager monitor commands. A fresh context is
/// created for each unit of work.
/// </summary>
public sealed class ServiceActionRepository : IServiceActionRepository
{
    /// <summary>
    /// Passed to every context this repository creates.
    /// </summary>
    private readonly string _connectionString;

    public ServiceActionRepository(string connectionString)
    {
        // A null, empty or whitespace-only string is rejected here, so later calls never build a
        // context without a connection string.
        _connectionString = string.IsNullOrWhiteSpace(connectionString)
            ? throw new ArgumentException("A database connection string is required.", nameof(connectionString))
            : connectionString;
    }

    /// <summary>
    /// Returns rows for the given host that have at least one of the four pending flags set. The
    /// results are not tracked, so editing them does not write back to the database.
    /// </summary>
    public async Task<List<Services>> GetServicesWithPendingActionsAsync(string serverName)
    {
        await using SqlDbContext context = CreateDbContext();
        return await context.Services
            .AsNoTracking()
            .Where(service => service.HostName == serverName &&
                              (service.IsAbortPending || service.IsStopPending ||
                               service.IsRestartPending || service.IsStartPending))
            .ToListAsync();
    }

    /// <summary>
    /// A typical use is propertyName "IsStopPending": that row's flag is set to false and saved.
    /// </summary>
    public async Task ResetServiceActionPropertyAsync(int serviceId, string propertyName)
    {
        await using SqlDbContext context = CreateDbContext();
        // FindAsync looks the row up by primary key and returns it tracked, which lets the later
        // SaveChangesAsync persist the change.
        Services service = await context.Services.FindAsync(serviceId) ??
            throw new InvalidOperationException($"Service with ID {serviceId} was not found.");

        // The name is matched exactly and case-sensitively against the public properties of
        // Services.
        PropertyInfo? property = typeof(Services).GetProperty(propertyName);
        // If the name is unknown, the null-conditional gives null, which is not typeof(bool).
        // Unknown names therefore throw here as well as non-Boolean properties.
        if (property?.PropertyType != typeof(bool))
        {
            throw new InvalidOperationException($"'{propertyName}' is not a Boolean service action property.");
        }

        property.SetValue(service, false);
        await context.SaveChangesAsync();
    }

    public bool UpdateService(string hostName, int serviceIndex, string logFolder)
    {
        // Preserve StartTime, StopTime, ExitMemory, PeakMemory, CheckPointMemory,
        // ExitCpu, PeakCpu, and RestartCount. Only the monitor-owned fields change.
        using SqlDbContext context = CreateDbContext();
        // Matches only the monitor-type row for this host and index. SingleOrDefault throws if
        // more than one row matches.
        Services? service = context.Services.SingleOrDefault(item =>
            item.HostName == hostName &&
            item.ServiceIndex == serviceIndex &&
            item.ServiceType == ServiceTypes.MonitorService);
        if (service is null)
        {
            // No monitor row exists, so nothing is written and the caller gets false.
            return false;
        }

        // These three are the only properties assigned. Every other column keeps the value it had
        // when loaded.
        service.LogFolder = logFolder;
        // Stores local time, not UTC.
        service.LastMonitorUpdated = DateTime.Now;
        service.State = ServiceStates.Starting;
        context.SaveChanges();
        return true;
    }

    public async Task<List<Services>> GetAllServicesForServerAsync(string serverName)
    {
        await using SqlDbContext context = CreateDbContext();
        return await context.Services
            .AsNoTracking()
            .Where(service => service.HostName == serverName)
            .ToListAsync();
    }

    /// <summary>
    /// The row must exist or the method throws. The new state and a local-time monitor timestamp
    /// are saved together.
    /// </summary>
    public async Task UpdateServiceStateAsync(int serviceId, ServiceStates state)
    {
        await using SqlDbContext context = CreateDbContext();
        Services service = await context.Services.FindAsync(serviceId) ??
            throw new InvalidOperationException($"Service with ID {serviceId} was not found.");

        service.State = state;
        service.LastMonitorUpdated = DateTime.Now;
        await context.SaveChangesAsync();
    }

    private SqlDbContext CreateDbContext()
    {
        // The options are empty, and the connection string reaches the context through its
        // ConnString property.
        SqlDbContext context = new(new DbContextOptions<SqlDbContext>())
        {
            ConnString = _connectionString
        };
        // Every command issued by this context gives up after 30 seconds.
        context.Database.SetCommandTimeout(30);
        return context;
    }
}
