/*
 * Runs a background polling thread that repeatedly builds a ServiceActionOrchestrator and
 * processes this host's pending service actions, then sleeps for a fixed interval. Before the
 * thread starts, Execute loads the configuration, fixes the log file name and confirms that the
 * monitor's own service row exists. Stop cancels the linked token source, wakes the sleeping
 * worker by pulsing the shared _waitHandle, and joins the thread. _executionFinished is the
 * running flag that the caller and the worker share, and it is written with Volatile on both
 * sides. All output goes through Publish, which appends to the current log file under _logLock and
 * forwards the line to the optional progress sink.
 */
using System.Security.Permissions;
using System.ServiceProcess;

using System;
using System.IO;
using System.Runtime.InteropServices;

using System.Threading;

using CEMonitor.ServiceManagement;
using CECommon;
using CECommon.Structures;
using CEStructures;

namespace CEMonitor;

/// <summary>
/// Reported once per poll cycle with the time of the check and the running cycle count, including
/// cycles that failed.
/// </summary>
public sealed record MonitorPollStatus(DateTimeOffset CheckedAt, long Count);

public sealed class Monitor : IDisposable
{
    /// <summary>
    /// Fixed index for the monitor's own service row; the configuration loader rejects any other
    /// value.
    /// </summary>
    public const int ServiceIndex = 1;

    private readonly IProgress<object>? _progress;
    private readonly Func<MonitorRuntimeConfiguration> _loadConfiguration;
    private readonly Func<string, IServiceActionRepository> _repositoryFactory;
    private readonly Func<IServiceController> _controllerFactory;
    private readonly TimeSpan _pollInterval;
    private CancellationTokenSource? _cancellation;
    private Thread? _threadWorker;
    private MonitorRuntimeConfiguration? _runtimeConfiguration;
    /// <summary>
    /// Used both for the worker's timed sleep and for Stop's wake-up. Stop cancels and pulses under
    /// this lock, and the loop checks cancellation under the same lock before it waits, so a stop
    /// request cannot be missed between the check and the Wait.
    /// </summary>
    private readonly object _waitHandle = new();
    private readonly object _logLock = new();
    private long _pollCount;
    /// <summary>
    /// 1 means not running and 0 means the worker is alive. It starts at 1 so that the first
    /// Execute passes the already-running guard.
    /// </summary>
    private int _executionFinished = 1;

    /// <summary>
    /// Production wiring: configuration comes from MonitorConfigurationLoader, the repository is
    /// built per connection string, the controller is the Windows one, and polls are 20 seconds
    /// apart.
    /// </summary>
    public Monitor(
        IProgress<object>? progress,
        Microsoft.Extensions.Configuration.IConfiguration configuration) : this(
        progress,
        () => new MonitorConfigurationLoader(configuration).Load(ServiceIndex),
        connectionString => new ServiceActionRepository(connectionString),
        () => new WindowsServiceController(),
        TimeSpan.FromSeconds(20))
    {
    }

    /// <summary>
    /// Takes every dependency as a factory, so the configuration, repository, controller and
    /// interval can be replaced.
    /// </summary>
    internal Monitor(
        IProgress<object>? progress,
        Func<MonitorRuntimeConfiguration> loadConfiguration,
        Func<string, IServiceActionRepository> repositoryFactory,
        Func<IServiceController> controllerFactory,
        TimeSpan pollInterval)
    {
        _progress = progress;
        _loadConfiguration = loadConfiguration;
        _repositoryFactory = repositoryFactory;
        _controllerFactory = controllerFactory;
        _pollInterval = pollInterval;
    }

    /// <summary>
    /// Empty until Execute computes it. While it is empty, Publish skips the file write, so
    /// messages raised before the name is set reach only the progress sink.
    /// </summary>
    public string CurrentLogFileName { get; private set; } = string.Empty;

    /// <summary>
    /// Throws until Execute has created the worker thread.
    /// </summary>
    public Thread ThreadWorker => _threadWorker ?? throw new InvalidOperationException("The Monitor has not been started.");

    public bool IsExecutionFinished => Volatile.Read(ref _executionFinished) != 0;

    public void Execute(CancellationToken cancellationToken = default)
    {
        if (!OperatingSystem.IsWindows())
            throw new PlatformNotSupportedException("CEMonitor is supported on Windows only.");

        if (!IsExecutionFinished)
            throw new InvalidOperationException("The Monitor is already running.");

        try
        {
            _runtimeConfiguration = _loadConfiguration();
            CurrentLogFileName = CreateLogFileName(_runtimeConfiguration.LogFolder);
            var repository = _repositoryFactory(_runtimeConfiguration.ConnectionString);
            var hostName = MonitorConfigurationLoader.GetLocalHostName();
            // UpdateService returns false when this host's monitor row is missing, and startup is
            // then aborted through the catch below.
            if (!repository.UpdateService(hostName, ServiceIndex, _runtimeConfiguration.LogFolder))
                throw new InvalidOperationException(
                    $"Monitor service '{hostName}_Monitor_{ServiceIndex}' does not exist in the database. " +
                    "Install and synchronize it using Brateria Designer first.");

            // The poll counter restarts at zero for each run.
            Interlocked.Exchange(ref _pollCount, 0);
            // Linked so that either the caller's token or Stop ends the loop.
            _cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _threadWorker = new(PollingLoop)
            {
                IsBackground = true,
                Name = "CEMonitor polling"
            };
            // Cleared before Start, so IsExecutionFinished already reads false when the worker
            // begins and Stop can act on it.
            Volatile.Write(ref _executionFinished, 0);
            _threadWorker.Start();
        }
        catch (Exception exception)
        {
            // Restores the not-running flag so Execute can be retried; the failure is logged and
            // then rethrown to the caller.
            Volatile.Write(ref _executionFinished, 1);
            ReportError($"Monitor startup failed: {exception.Message}", exception);
            throw;
        }
    }

    public void Stop()
    {
        var cancellation = _cancellation;
        // Does nothing when the monitor is not running, was never started, or is already stopping.
        if (IsExecutionFinished || cancellation is null || cancellation.IsCancellationRequested)
            return;

        AddMessage("Monitor service stopping...");
        lock (_waitHandle)
        {
            cancellation.Cancel();
            System.Threading.Monitor.PulseAll(_waitHandle);
        }

        // Join is skipped when Stop runs on the worker itself, because a thread joining itself
        // would block forever.
        if (_threadWorker is not null && !ReferenceEquals(Thread.CurrentThread, _threadWorker))
            _threadWorker.Join();
    }

    public void Dispose()
    {
        Stop();
        // Stop has already joined the worker, so the token source is no longer in use when it is
        // disposed.
        _cancellation?.Dispose();
    }

    private void PollingLoop()
    {
        var serverName = MonitorConfigurationLoader.GetLocalHostName();
        AddMessage($"Monitor service started on {serverName}.");

        try
        {
            // A null source compares unequal to false, so the loop also exits when no source
            // exists.
            while (_cancellation?.IsCancellationRequested == false)
            {
                try
                {
                    // A fresh repository and controller are created for every cycle, using the
                    // connection string captured at startup.
                    var orchestrator = new ServiceActionOrchestrator(
                        _repositoryFactory(_runtimeConfiguration!.ConnectionString),
                        _controllerFactory(),
                        AddMessage,
                        AddBlockMessage,
                        ReportError);
                    // Blocks this dedicated thread until the async pass completes, so cycles never
                    // overlap.
                    orchestrator.CheckAndExecuteServiceActionsAsync(serverName).GetAwaiter().GetResult();
                }
                catch (Exception exception)
                {
                    // Errors are logged and swallowed so that one failing cycle does not end the
                    // polling loop.
                    ReportError($"Monitor polling failed: {exception.Message}", exception);
                }

                _progress?.Report(new MonitorPollStatus(DateTimeOffset.Now, Interlocked.Increment(ref _pollCount)));
                lock (_waitHandle)
                {
                    if (_cancellation?.IsCancellationRequested == true)
                        return;

                    // Returns early when Stop pulses; otherwise it returns after _pollInterval,
                    // which is 20 seconds in production.
                    System.Threading.Monitor.Wait(_waitHandle, _pollInterval);
                }
            }
        }
        finally
        {
            // Runs on every exit path, including cancellation and unexpected exceptions, so
            // IsExecutionFinished becomes true again.
            Volatile.Write(ref _executionFinished, 1);
            AddMessage("Monitor polling stopped.");
        }
    }

    private string CreateLogFileName(string logFolder)
    {
        // Builds the folder as logFolder\host\yyyyMM, for example D:\Logs\SRV01\ followed by the
        // year and month, and creates it if it is missing.
        var fileFolder = Path.Combine(logFolder, MonitorConfigurationLoader.GetLocalHostName(), DateTime.Now.ToString("yyyyMM"));
        Directory.CreateDirectory(fileFolder);
        // The name is fixed when Execute runs, so a run that spans several days keeps writing to
        // the file of its start day.
        return Path.Combine(
            fileFolder,
            $"SvcMonitor_{ServiceIndex}_{MonitorConfigurationLoader.GetLocalHostName()}_{DateTime.Now:yyyyMMdd}.txt");
    }

    private void AddBlockMessage(string message) => Publish($"---------------- {message} ----------------", ProgressTypes.Block);

    private void AddMessage(string message) => Publish(message, ProgressTypes.Info);

    private void ReportError(string message, Exception? exception) => Publish(message, ProgressTypes.Error, exception);

    private void Publish(string message, ProgressTypes type, Exception? exception = null)
    {
        // Every line is prefixed with the local timestamp and the managed thread id, so output
        // from the caller and the worker can be told apart.
        var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} - Thread {Environment.CurrentManagedThreadId}: {message}";
        if (!string.IsNullOrWhiteSpace(CurrentLogFileName))
        {
            lock (_logLock)
            {
                try
                {
                    // When an exception is given, its full ToString text follows the message on a
                    // new line.
                    File.AppendAllText(CurrentLogFileName, line + (exception is null ? string.Empty : Environment.NewLine + exception) + Environment.NewLine);
                }
                catch
                {
                    // Progress reporting still receives the original message below.
                }
            }
        }

        _progress?.Report(new ProgressMessage
        {
            Text = line,
            Type = type,
            Exception = exception
        });
    }
}
