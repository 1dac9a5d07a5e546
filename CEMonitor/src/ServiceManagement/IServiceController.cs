using CECommon.Structures;

namespace CEMonitor.ServiceManagement;

/// <summary>Platform boundary for starting, stopping, aborting, and inspecting services.</summary>
public interface IServiceController
{
    /// <summary>
    /// The implementations complete only after the target status is reached, or fail on timeout.
    /// </summary>
    Task StartServiceAsync(Services service);
    Task StopServiceAsync(Services service);
    /// <summary>
    /// Kills the process, then stops any automatic recovery restart that follows.
    /// </summary>
    Task AbortServiceAsync(Services service);
    string GetServiceName(Services service);
    Task<bool> IsServiceRunningAsync(Services service);
}
