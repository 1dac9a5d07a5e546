using System;
using System.Collections.Generic;

namespace SolveRia
{
    /// <summary>
    /// One service of one server as the service manager shows it, and the event log entries of the
    /// services named in ServiceNames.
    /// </summary>
    public interface IServiceHandler
    {
        string ServiceName { get; }
        string ServerStateString { get; }
        string ServiceStateString { get; }
        string StartMode { get; }
        string ServiceLogonName { get; }
        string ServiceNames { get; set; }
        List<EventLogInfo> EventLogInfos { get; }

        ServiceErrorCodes StartService();
        ServiceErrorCodes StopService();
        ServiceErrorCodes ChangeServiceCredentials(string user, string password, string startMode, string serviceName, bool isAuto);
        void RefreshServer(IProgress<object> progress);
        void RefreshEventLogs();
    }
}
