/*
 * Contract for checking and running pending service actions on a server.
 */
namespace CEMonitor.ServiceManagement;

public interface IServiceActionOrchestrator
{
    Task CheckAndExecuteServiceActionsAsync(string serverName);
}
