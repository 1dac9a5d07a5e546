/*
 * Runs a CEMonitor.Monitor as a hosted background service and turns its progress reports into log
 * entries. ExecuteAsync checks the configured service index, builds the monitor with a progress
 * callback and the configuration, starts it, then waits for the monitor's worker thread to end.
 * StopAsync asks the monitor to stop before the base shutdown, which lets that wait finish.
 */
using CECommon.Structures;
using CEMonitor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CEMonitorService;

public sealed class MonitorServiceOptions
{
    public int ServiceIndex { get; init; } = 1;
}

public sealed class MonitorWorker : BackgroundService
{
    private readonly ILogger<MonitorWorker> _logger;
    private readonly IConfiguration _configuration;
    private readonly MonitorServiceOptions _options;
    /// <summary>
    /// Stays null until ExecuteAsync runs, so StopAsync uses a null-conditional call.
    /// </summary>
    private CEMonitor.Monitor? _monitor;

    public MonitorWorker(ILogger<MonitorWorker> logger, IConfiguration configuration, MonitorServiceOptions options)
    {
        _logger = logger;
        _configuration = configuration;
        _options = options;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        if (_options.ServiceIndex != 1)
            throw new InvalidOperationException("CEMonitorService must use internal service index 1.");

        var progress = new Progress<object>(ReportProgress);
        _monitor = new CEMonitor.Monitor(progress, _configuration);
        _monitor.Execute(stoppingToken);

        // Join blocks, so it runs on a pool thread; this task completes only when the monitor's
        // thread exits.
        await Task.Run(() => _monitor.ThreadWorker.Join(), CancellationToken.None);
    }

    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("CEMonitorService is stopping.");
        _monitor?.Stop();
        await base.StopAsync(cancellationToken);
    }

    private void ReportProgress(object? value)
    {
        switch (value)
        {
            // Error messages must match before the general ProgressMessage case, or they would be
            // logged as information; values of any other type are ignored.
            case ProgressMessage { Type: ProgressTypes.Error } error:
                _logger.LogError(error.Exception, "{MonitorMessage}", error.Text);
                break;
            case ProgressMessage message:
                _logger.LogInformation("{MonitorMessage}", message.Text);
                break;
            case MonitorPollStatus status:
                _logger.LogDebug("Monitor poll {PollCount} completed at {PollTime}.", status.Count, status.CheckedAt);
                break;
        }
    }
}
