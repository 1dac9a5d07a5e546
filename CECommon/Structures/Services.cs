using System;
using System.ComponentModel.DataAnnotations.Schema;
using CEStructures;

namespace CECommon.Structures
{
    /// <summary>
    /// A row of the Services table: one installed Brateria service of a host, with the actions
    /// the designer asks the monitor to carry out.
    /// </summary>
    public class Services
    {
        public Services()
        {
        }

        public Services(ServiceTypes serviceType)
        {
            ServiceType = serviceType;
        }

        public int Id { get; set; }

        public string HostName { get; set; }

        public int ServiceIndex { get; set; }

        public ServiceTypes ServiceType { get; set; }

        public string DisplayName { get; set; }

        public string LogFolder { get; set; }

        public ServiceStates State { get; set; }

        public DateTime? LastMonitorUpdated { get; set; }

        public bool IsAbortPending { get; set; }

        public bool IsStopPending { get; set; }

        public bool IsRestartPending { get; set; }

        public bool IsStartPending { get; set; }

        /// <summary>
        /// Seconds the service waits between two polling passes.
        /// </summary>
        public int PollingInterval { get; set; }

        /// <summary>
        /// The active project of the service's kind, whose configuration it runs (null when there
        /// is none); read with the row by ReportDataHandler.GetAllServices.
        /// </summary>
        [NotMapped]
        public Projects ActivatedProject { get; set; }
    }
}
