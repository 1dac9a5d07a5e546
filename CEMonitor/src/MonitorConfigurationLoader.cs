/*
 * Builds the monitor's runtime settings. It decrypts the global connection string from
 * configuration, confirms in the database that a monitor service row exists for this host at index
 * 1, and picks a log folder. The folder comes from the first non-blank of four sources in priority
 * order: the configuration setting, the monitor's own row, another service on the same host, and
 * then an active project. Any missing piece throws InvalidOperationException.
 */
using System;
using System.Linq;
using System.Net;
using CECommon;
using CEStructures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace CEMonitor;

public sealed record MonitorRuntimeConfiguration(string ConnectionString, string LogFolder);

public sealed class MonitorConfigurationLoader
{
    private const string PassPhrase = "PASS_PHRASE_PLACEHOLDER";
    private readonly IConfiguration _configuration;

    public MonitorConfigurationLoader(IConfiguration configuration)
        => _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));

    public MonitorRuntimeConfiguration Load(int serviceIndex = Monitor.ServiceIndex)
    {
        // Only the fixed monitor index is accepted, even though the parameter is exposed.
        if (serviceIndex != Monitor.ServiceIndex)
            throw new InvalidOperationException("CEMonitorService uses the fixed internal service index 1.");

        // The named connection string is tried first, then the raw configuration key; a blank
        // result from both is rejected.
        var encryptedConnectionString = _configuration.GetConnectionString("0:global") ??
                                        _configuration["ConnectionStrings:0:global"];
        if (string.IsNullOrWhiteSpace(encryptedConnectionString))
            throw new InvalidOperationException("ConnectionStrings:0:global is not configured.");

        // The stored value is encrypted, and it is decrypted with a key derived from PassPhrase.
        var connectionString = PasswordEncryptor.Decrypt(
            encryptedConnectionString,
            PasswordEncryptor.GenerateAPassKey(PassPhrase),
            false);

        var hostName = GetLocalHostName();
        using var context = CreateDbContext(connectionString);
        // Host names are matched case-insensitively through ToLower. SingleOrDefault throws if
        // more than one monitor row matches.
        var monitorService = context.Services
            .AsNoTracking()
            .SingleOrDefault(service => service.HostName.ToLower() == hostName.ToLower() &&
                                         service.ServiceIndex == serviceIndex &&
                                         service.ServiceType == CECommon.Structures.ServiceTypes.Monitor);
        if (monitorService is null)
            throw new InvalidOperationException(
                $"Monitor service '{hostName}_Monitor_{serviceIndex}' does not exist in the database. " +
                "Install and synchronize it using Brateria Designer first.");

        // All four arguments are evaluated before FirstConfiguredValue runs, so both database
        // queries execute even when the configuration setting is present.
        var logFolder = FirstConfiguredValue(
            _configuration["MonitorSettings:LogFolder"],
            monitorService.LogFolder,
            context.Services
                .AsNoTracking()
                .Where(service => service.HostName.ToLower() == hostName.ToLower() && service.Id != monitorService.Id && service.LogFolder != null && service.LogFolder != string.Empty)
                .OrderBy(service => service.ServiceIndex)
                .Select(service => service.LogFolder)
                .FirstOrDefault(),
            context.Projects
                .AsNoTracking()
                .Where(project => project.IsActive && project.LogFolder != null && project.LogFolder != string.Empty)
                .OrderBy(project => project.Id)
                .Select(project => project.LogFolder)
                .FirstOrDefault());

        if (string.IsNullOrWhiteSpace(logFolder))
            throw new InvalidOperationException(
                "No log folder is configured for the Monitor. Configure MonitorSettings:LogFolder in brateria.appsettings.json or start and synchronize another Brateria service first.");

        return new MonitorRuntimeConfiguration(connectionString, logFolder);
    }

    internal static string GetLocalHostName()
    {
        var hostName = Dns.GetHostName();
        // Returns the DNS host name when it is longer than 15 characters; otherwise it returns
        // Environment.MachineName.
        return hostName.Length > 15 ? hostName : Environment.MachineName;
    }

    private static SqlDbContext CreateDbContext(string connectionString)
    {
        var context = new SqlDbContext(new Microsoft.EntityFrameworkCore.DbContextOptions<SqlDbContext>())
        {
            ConnString = connectionString
        };
        // Database commands time out after 30 seconds.
        context.Database.SetCommandTimeout(30);
        return context;
    }

    /// <summary>
    /// Returns the first non-blank value, trimmed, or null when every value is blank.
    /// </summary>
    private static string? FirstConfiguredValue(params string?[] values)
        => values.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value))?.Trim();
}
