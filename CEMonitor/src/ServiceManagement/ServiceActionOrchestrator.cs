/*
 * Performs one pass of service-action processing for a server. It first reconciles each service's
 * stored state with whether the service is actually running, then reads the services with pending
 * flags and carries out at most one action per service. Actions are chosen in the priority abort,
 * stop, restart, start, and the matching pending flag is cleared in the repository after the
 * action succeeds. The injected repository and controller do the data and service work, while the
 * log callbacks pass messages back to the caller. Failures are caught and logged at each level, so
 * one service's error does not end the pass.
 */
using CECommon.Structures;
using System;
using System.Threading.Tasks;

namespace CEMonitor.ServiceManagement;

/// <summary>
/// Thin orchestration for processing pending service actions.
/// </summary>
public sealed class ServiceActionOrchestrator : IServiceActionOrchestrator
{
    private readonly IServiceActionRepository _repository;
    private readonly IServiceController _serviceController;
    private readonly Action<string> _logMessage;
    private readonly Action<string> _logBlockMessage;
    private readonly Action<string, Exception> _logError;

    public ServiceActionOrchestrator(
        IServiceActionRepository repository,
        IServiceController serviceController,
        Action<string> logMessage,
        Action<string> logBlockMessage,
        Action<string, Exception> logError)
    {
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        _serviceController = serviceController ?? throw new ArgumentNullException(nameof(serviceController));
        _logMessage = logMessage ?? throw new ArgumentNullException(nameof(logMessage));
        _logBlockMessage = logBlockMessage ?? throw new ArgumentNullException(nameof(logBlockMessage));
        _logError = logError ?? throw new ArgumentNullException(nameof(logError));
    }

    /// <summary>
    /// Main entry point - checks and executes pending service actions.
    /// </summary>
    public async Task CheckAndExecuteServiceActionsAsync(string serverName)
    {
        // State synchronization runs before pending actions are read, and its errors are logged
        // rather than thrown.
        await CheckAndUpdateAllServiceStatesAsync(serverName);

        System.Collections.Generic.IReadOnlyCollection<Services> services;
        try
        {
            // If reading fails, the pass ends after logging, and no actions run this cycle.
            services = await _repository.GetServicesWithPendingActionsAsync(serverName);
        }
        catch (Exception ex)
        {
            _logError($"Could not read pending service actions: {ex.Message}", ex);
            return;
        }

        if (services.Count > 0)
            _logBlockMessage($"Processing {services.Count} pending service action(s)");

        // Services are handled one after another, each awaited before the next.
        foreach (Services service in services)
            await ExecuteServiceActionAsync(service);
    }

    private async Task CheckAndUpdateAllServiceStatesAsync(string serverName)
    {
        try
        {
            foreach (Services service in await _repository.GetAllServicesForServerAsync(serverName))
                try
                {
                    var isRunning = await _serviceController.IsServiceRunningAsync(service);
                    var correctState = isRunning ? ServiceStates.Running : ServiceStates.Stopped;
                    // The state is written only on a mismatch. If the service is not running and
                    // the stored state is anything other than Stopped, it becomes Stopped. If the
                    // service is running and the stored state is Stopped, it becomes Running. Any
                    // other stored state is left alone while the service runs.
                    if ((!isRunning && service.State != ServiceStates.Stopped) ||
                        (isRunning && service.State == ServiceStates.Stopped))
                        await _repository.UpdateServiceStateAsync(service.Id, correctState);
                }
                catch (Exception ex)
                {
                    // The per-service catch keeps the loop going when one service's check fails.
                    _logError($"Could not synchronize state for {_serviceController.GetServiceName(service)}: {ex.Message}", ex);
                }
        }
        catch (Exception ex)
        {
            _logError($"Could not synchronize service states: {ex.Message}", ex);
        }
    }

    private async Task ExecuteServiceActionAsync(Services service)
    {
        string serviceName = _serviceController.GetServiceName(service);
        try
        {
            // Only the highest-priority flag is acted on in a pass; for example, with both abort
            // and start pending, only the abort runs now and the start flag stays set.
            if (service.IsAbortPending)
            {
                await ExecuteAbortAsync(service, serviceName);
                return;
            }

            if (service.IsStopPending)
            {
                await ExecuteStopAsync(service, serviceName);
                return;
            }

            if (service.IsRestartPending)
            {
                await ExecuteRestartAsync(service, serviceName);
                return;
            }

            if (service.IsStartPending)
                await ExecuteStartAsync(service, serviceName);
        }
        catch (Exception exception)
        {
            // Reached by exceptions other than InvalidOperationException or TimeoutException from
            // the action helpers, or by a flag reset that fails inside their handlers. In those
            // cases the pending flag stays set.
            _logError($"Unexpected error executing an action for {serviceName}: {exception.Message}", exception);
        }
    }

    private async Task ExecuteAbortAsync(Services service, string serviceName)
    {
        try
        {
            _logMessage($"Aborting service {serviceName}...");
            await _serviceController.AbortServiceAsync(service);
            // The flag is cleared only after the controller call completes.
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsAbortPending));
            _logMessage($"Service {serviceName} was aborted successfully.");
        }
        catch (InvalidOperationException ex)
        {
            // For these two exception types the flag is cleared anyway, so the failed abort is not
            // attempted again. Stop and start follow the same pattern.
            _logError($"Service {serviceName} could not be aborted: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsAbortPending));
        }
        catch (TimeoutException ex)
        {
            _logError($"Aborting service {serviceName} timed out: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsAbortPending));
        }
    }

    /// <summary>
    /// Same flow as abort, but it calls StopServiceAsync and clears IsStopPending, including after
    /// an InvalidOperationException or TimeoutException.
    /// </summary>
    private async Task ExecuteStopAsync(Services service, string serviceName)
    {
        try
        {
            _logMessage($"Stopping service {serviceName}...");
            await _serviceController.StopServiceAsync(service);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStopPending));
            _logMessage($"Service {serviceName} stopped successfully.");
        }
        catch (InvalidOperationException ex)
        {
            _logError($"Service {serviceName} could not be stopped: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStopPending));
        }
        catch (TimeoutException ex)
        {
            _logError($"Stopping service {serviceName} timed out: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStopPending));
        }
    }

    /// <summary>
    /// Same flow as abort, but it calls StartServiceAsync and clears IsStartPending, including
    /// after an InvalidOperationException or TimeoutException.
    /// </summary>
    private async Task ExecuteStartAsync(Services service, string serviceName)
    {
        try
        {
            _logMessage($"Starting service {serviceName}...");
            await _serviceController.StartServiceAsync(service);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStartPending));
            _logMessage($"Service {serviceName} started successfully.");
        }
        catch (InvalidOperationException ex)
        {
            _logError($"Service {serviceName} could not be started: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStartPending));
        }
        catch (TimeoutException ex)
        {
            _logError($"Starting service {serviceName} timed out: {ex.Message}", null);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsStartPending));
        }
    }

    private async Task ExecuteRestartAsync(Services service, string serviceName)
    {
        try
        {
            // The service is stopped only if it is running. If the stop throws, the start is not
            // attempted.
            if (await _serviceController.IsServiceRunningAsync(service))
                await _serviceController.StopServiceAsync(service);
            await _serviceController.StartServiceAsync(service);
            await _repository.ResetServiceActionPropertyAsync(service.Id, nameof(Services.IsRestartPending));
            _logMessage($"Service {serviceName} restarted successfully.");
        }
        catch (Exception ex)
        {
            // Any failure leaves IsRestartPending set, unlike the other actions, which clear their
            // flag on InvalidOperationException and TimeoutException.
            _logError($"Restarting service {serviceName} failed: {ex.Message}", ex);
        }
    }
}
