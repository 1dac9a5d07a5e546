/*
 * Maps Services rows to Windows service names and starts, stops, aborts or queries those services
 * through ServiceController. Each public method runs its blocking work on a thread-pool task and
 * waits for the target status with a time limit. Abort asks the Service Control Manager for the
 * service's process id through P/Invoke, kills that process tree, waits for Stopped, and then
 * hands control to StopRecoveryRestart. That method polls for an automatic restart and stops it if
 * one is seen. It receives its status reads, stop and waits as delegates, so its loop logic does
 * not depend on a live ServiceController.
 */
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.ServiceProcess;
using CECommon.Structures;

namespace CEMonitor.ServiceManagement;

/// <summary>Windows Service Control Manager implementation for monitor actions.</summary>
[SupportedOSPlatform("windows")]
public sealed class WindowsServiceController : IServiceController
{
    /// <summary>
    /// The worker reverses NT's automatic recovery attempt by calling
    /// ControlService through ServiceController.Stop.
    /// </summary>
    private static readonly TimeSpan RecoveryRestartWindow = TimeSpan.FromSeconds(5);
    /// <summary>
    /// Together with the five-second window this yields 5000 / 250 = 20 polling attempts in
    /// StopRecoveryRestart.
    /// </summary>
    private static readonly TimeSpan RecoveryPollInterval = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// For example, an ImportService row with ServiceIndex 3 maps to "CEImportService_3". The
    /// monitor service ignores its index. Any other type uses DisplayName, or "host_index" when
    /// DisplayName is null.
    /// </summary>
    public string GetServiceName(Services service) =>
        service.ServiceType switch
        {
            ServiceTypes.ImportService => $"CEImportService_{service.ServiceIndex}",
            ServiceTypes.ClassBuilderService => $"CEClassBuilderService_{service.ServiceIndex}",
            ServiceTypes.MonitorService => "CEMonitorService",
            _ => service.DisplayName ?? $"{service.HostName}_{service.ServiceIndex}"
        };

    /// <summary>
    /// Returns at once if the service is already Running. If it is already starting, the method
    /// only waits for Running.
    /// </summary>
    public Task StartServiceAsync(Services service) => Task.Run(() =>
    {
        using ServiceController controller = new(GetServiceName(service));
        if (controller.Status == ServiceControllerStatus.Running) return;
        if (controller.Status == ServiceControllerStatus.StartPending)
        {
            controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            return;
        }
        if (controller.Status == ServiceControllerStatus.StopPending)
        {
            // Starting a service that is still stopping would fail, so the method waits for
            // Stopped first and then falls through to Start.
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
        }
        // WaitForStatus throws System.ServiceProcess.TimeoutException if Running is not reached
        // within 30 seconds.
        controller.Start();
        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
    });

    public Task StopServiceAsync(Services service) => Task.Run(() =>
    {
        string serviceName = GetServiceName(service);
        using ServiceController controller = new(serviceName);
        // Stopping is idempotent: an already-stopped service is left alone, and a stop already
        // under way is only waited on.
        if (controller.Status == ServiceControllerStatus.Stopped) return;
        if (controller.Status == ServiceControllerStatus.StopPending)
        {
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
            return;
        }
        // Checked before Stop so that a service that does not accept the stop control fails with a
        // clear message.
        if (!controller.CanStop)
        {
            throw new InvalidOperationException($"Service {serviceName} cannot be stopped.");
        }
        controller.Stop();
        controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
    });

    public Task AbortServiceAsync(Services service) => Task.Run(() =>
    {
        string serviceName = GetServiceName(service);
        using ServiceController controller = new(serviceName);
        // An already-stopped service is treated as aborted.
        if (controller.Status == ServiceControllerStatus.Stopped) return;

        // A PID of 0 means the SCM has no process for the service, for instance because it stopped
        // after the status check.
        int processId = GetServiceProcessId(serviceName);
        if (processId <= 0)
        {
            throw new InvalidOperationException($"The Service Control Manager did not return a PID for {serviceName}.");
        }

        try
        {
            using System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(processId);
            // Killing the whole tree also ends any child processes the service started.
            process.Kill(entireProcessTree: true);
            if (!process.WaitForExit(5000))
            {
                throw new System.TimeoutException($"Service process {processId} did not exit within five seconds.");
            }
        }
        catch (ArgumentException)
        {
            // The process already exited, which is exactly the desired abort result.
        }
        catch (System.ComponentModel.Win32Exception ex)
        {
            // Failure to terminate, for example from insufficient rights, is rethrown with the PID
            // and the original exception attached.
            throw new InvalidOperationException($"The service process {processId} could not be terminated.", ex);
        }

        try
        {
            // This is the bounded wait. Windows recovery may already be restarting
            // the service, so Stopped is not guaranteed.
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
        }
        catch (System.ServiceProcess.TimeoutException)
        {
            // Refresh discards the cached status. Only a StartPending or Running state, which
            // indicates a recovery restart, lets the timeout be swallowed. Any other state
            // rethrows it.
            controller.Refresh();
            if (controller.Status is not (ServiceControllerStatus.StartPending or
                ServiceControllerStatus.Running))
            {
                throw;
            }
        }

        // Runs even when Stopped was reached, because a recovery restart can begin after the stop.
        // The true/false result is not used.
        StopRecoveryRestart(
            () =>
            {
                controller.Refresh();
                return controller.Status;
            },
            () => controller.CanStop,
            () => controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30)),
            controller.Stop,
            () => controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60)),
            checked((int)(RecoveryRestartWindow / RecoveryPollInterval)),
            () => Thread.Sleep(RecoveryPollInterval));
    });

    /// <summary>
    /// StartPending counts as running. A service that cannot be found raises
    /// InvalidOperationException from ServiceController and is reported as not running.
    /// </summary>
    public Task<bool> IsServiceRunningAsync(Services service) => Task.Run(() =>
    {
        try
        {
            using ServiceController controller = new(GetServiceName(service));
            return controller.Status is ServiceControllerStatus.Running or
                ServiceControllerStatus.StartPending;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    });

    /// <summary>
    /// Polls up to attempts times. On Running, after waiting through any StartPending, it stops the
    /// service, waits for Stopped and returns true. With attempts = 20 and a 250 ms wait, a restart
    /// is caught if it shows up within about five seconds.
    /// </summary>
    internal static bool StopRecoveryRestart(
        Func<ServiceControllerStatus> getStatus,
        Func<bool> canStop,
        Action waitForRunning,
        Action stop,
        Action waitForStopped,
        int attempts,
        Action wait)
    {
        for (int attempt = 0; attempt < attempts; attempt++)
        {
            ServiceControllerStatus status = getStatus();
            if (status == ServiceControllerStatus.StartPending)
            {
                // Status is read again after the wait, so a service that reached Running is
                // stopped in this same attempt. A timeout in waitForRunning propagates.
                waitForRunning();
                status = getStatus();
            }
            if (status == ServiceControllerStatus.Running)
            {
                // A recovered service that refuses the stop control ends the loop with an
                // exception instead of further polling.
                if (!canStop())
                    throw new InvalidOperationException("The automatically recovered service cannot be stopped.");
                stop();
                waitForStopped();
                return true;
            }
            // No restart was seen yet, so the loop sleeps before the next poll.
            wait();
        }
        // No restart appeared during the whole window.
        return false;
    }

    /// <summary>
    /// Opens the local SCM with connect access and the service with query-status access, then reads
    /// the process-info status. Each opened handle is closed in a finally block, the service handle
    /// before the manager handle. Any failed call throws Win32Exception carrying the last Win32
    /// error.
    /// </summary>
    internal static int GetServiceProcessId(string serviceName)
    {
        IntPtr serviceManager = OpenSCManager(null, null, ScManagerConnect);
        if (serviceManager == IntPtr.Zero)
            throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Could not open the Service Control Manager.");
        try
        {
            IntPtr service = OpenService(serviceManager, serviceName, ServiceQueryStatus);
            if (service == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), $"Could not open service {serviceName}.");
            try
            {
                if (!QueryServiceStatusEx(service, ScStatusProcessInfo, out ServiceStatusProcess status,
                        Marshal.SizeOf<ServiceStatusProcess>(), out _))
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), $"Could not query the PID for service {serviceName}.");
                // The checked cast throws OverflowException if the unsigned PID does not fit in an
                // int.
                return checked((int)status.ProcessId);
            }
            finally { CloseServiceHandle(service); }
        }
        finally
        {
            CloseServiceHandle(serviceManager);
        }
    }

    /// <summary>
    /// Win32 SC_MANAGER_CONNECT, the minimum right needed to open services.
    /// </summary>
    private const uint ScManagerConnect = 0x0001;
    /// <summary>
    /// Win32 SERVICE_QUERY_STATUS, enough for QueryServiceStatusEx.
    /// </summary>
    private const uint ServiceQueryStatus = 0x0004;
    /// <summary>
    /// Win32 SC_STATUS_PROCESS_INFO, which selects the SERVICE_STATUS_PROCESS layout.
    /// </summary>
    private const int ScStatusProcessInfo = 0;

    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern IntPtr OpenSCManager(string? machineName, string? databaseName, uint desiredAccess);
    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern IntPtr OpenService(IntPtr managerHandle, string serviceName, uint desiredAccess);
    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern bool QueryServiceStatusEx(
        IntPtr serviceHandle, int infoLevel, out ServiceStatusProcess status, int bufferSize,
        out int bytesNeeded);
    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern bool CloseServiceHandle(IntPtr handle);

    /// <summary>
    /// Fields follow the SERVICE_STATUS_PROCESS order: nine 32-bit unsigned values laid out
    /// sequentially, with ProcessId eighth.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct ServiceStatusProcess
    {
        public uint ServiceType, CurrentState, ControlsAccepted, Win32ExitCode;
        public uint ServiceSpecificExitCode, CheckPoint, WaitHint, ProcessId, ServiceFlags;
    }
}
