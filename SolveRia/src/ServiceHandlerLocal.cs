using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32;

namespace SolveRia
{
    /// <summary>
    /// A service of a server through the Windows service manager (ServiceController, sc.exe) and
    /// the server's application event log.
    /// </summary>
    public class ServiceHandlerLocal : IServiceHandler
    {
        private readonly string serverName;

        public ServiceHandlerLocal(string serverName, string serviceName)
        {
            this.serverName = serverName;
            ServiceName = serviceName;
        }

        public string ServiceName { get; }
        public string ServerStateString { get; private set; }
        public string ServiceStateString { get; private set; }
        public string StartMode { get; private set; }
        public string ServiceLogonName { get; private set; }

        /// <summary>
        /// ";"-delimited names of the services whose event log entries RefreshEventLogs reads.
        /// </summary>
        public string ServiceNames { get; set; } = ";";
        public List<EventLogInfo> EventLogInfos { get; } = new List<EventLogInfo>();

        public ServiceErrorCodes StartService()
        {
            return Control(controller =>
            {
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            });
        }

        public ServiceErrorCodes StopService()
        {
            return Control(controller =>
            {
                controller.Stop();
                controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
            });
        }

        /// <summary>
        /// Sets the account (and, when given, the start mode) the service runs under with
        /// "sc config"; its exit code is the system error code.
        /// </summary>
        public ServiceErrorCodes ChangeServiceCredentials(string user, string password, string startMode, string serviceName, bool isAuto)
        {
            var arguments = new List<string> { "\\\\" + serverName, "config", serviceName, "obj=", user, "password=", password ?? "" };
            if (!string.IsNullOrEmpty(startMode))
            {
                arguments.Add("start=");
                arguments.Add(startMode == "Automatic" ? "auto" : startMode == "Manual" ? "demand" : "disabled");
            }
            var startInfo = new ProcessStartInfo("sc.exe", arguments) { UseShellExecute = false, CreateNoWindow = true };
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return (ServiceErrorCodes)process.ExitCode;
            }
        }

        /// <summary>
        /// Reads the service's state, start mode and logon account; the server state is the error
        /// when the server's service manager cannot be read.
        /// </summary>
        public void RefreshServer(IProgress<object> progress)
        {
            try
            {
                using (var controller = new ServiceController(ServiceName, serverName))
                {
                    ServiceStateString = controller.Status.ToString();
                    StartMode = controller.StartType.ToString();
                }
                using (var key = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, serverName == "." ? "" : serverName)
                    .OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName))
                {
                    ServiceLogonName = key?.GetValue("ObjectName") as string;
                }
                ServerStateString = "Connected";
            }
            catch (Exception ex)
            {
                ServerStateString = ex.Message;
            }
        }

        /// <summary>
        /// The application event log entries whose source is one of ServiceNames.
        /// </summary>
        public void RefreshEventLogs()
        {
            EventLogInfos.Clear();
            using (var log = new EventLog("Application", serverName))
            {
                foreach (EventLogEntry entry in log.Entries)
                {
                    if (ServiceNames.Contains(";" + entry.Source + ";", StringComparison.OrdinalIgnoreCase))
                    {
                        EventLogInfos.Add(new EventLogInfo { TimeGenerated = entry.TimeGenerated, Source = entry.Source, EntryType = entry.EntryType.ToString(), Message = entry.Message });
                    }
                }
            }
        }

        /// <summary>
        /// Runs a control request; a refusal of the service manager gives its system error code.
        /// </summary>
        private ServiceErrorCodes Control(Action<ServiceController> request)
        {
            try
            {
                using (var controller = new ServiceController(ServiceName, serverName))
                {
                    request(controller);
                    ServiceStateString = controller.Status.ToString();
                }
                return ServiceErrorCodes.NO_ERROR;
            }
            catch (InvalidOperationException ex) when (ex.InnerException is Win32Exception win32)
            {
                return (ServiceErrorCodes)win32.NativeErrorCode;
            }
        }
    }
}
