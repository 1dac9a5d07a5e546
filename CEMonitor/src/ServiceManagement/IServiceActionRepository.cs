/*
 * Contract for reading a server's service rows, clearing pending-action flags, and recording
 * service state and monitor updates.
 */
using CECommon.Structures;

namespace CEMonitor.ServiceManagement;

/// <summary>Abstraction over the Services rows needed by monitor commands.</summary>
public interface IServiceActionRepository
{
    Task<List<Services>> GetServicesWithPendingActionsAsync(string serverName);
    /// <summary>
    /// Clears one Boolean action flag on a service row, given the property's name.
    /// </summary>
    Task ResetServiceActionPropertyAsync(int serviceId, string propertyName);
    bool UpdateService(string hostName, int serviceIndex, string logFolder);
    Task<List<Services>> GetAllServicesForServerAsync(string serverName);
    Task UpdateServiceStateAsync(int serviceId, ServiceStates state);
}
