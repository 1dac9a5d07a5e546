using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CECommon;
using CECommon.Structures;
using CEImport.Settings;
using Microsoft.EntityFrameworkCore;

namespace CEImport
{
    /// <summary>
    /// Reads and writes the services' records in the product database. Members come with the parts
    /// that use them.
    /// </summary>
    public class ReportDataHandler
    {
        private BaseDocumentProcess docProcess;
        private IProgress<ProgressMessage> progress;
        private CancellationToken ct;

        /// <summary>
        /// For the designer, which reads and writes the rows outside any document process.
        /// </summary>
        public ReportDataHandler()
        {
        }

        public ReportDataHandler(BaseDocumentProcess docProcess, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            this.docProcess = docProcess;
            this.progress = progress;
            this.ct = ct;
        }

        /// <summary>
        /// Id of the service's row (host, index and kind), which the designer creates when it
        /// synchronizes the service.
        /// </summary>
        public int GetActiveServiceId(DataBaseSettings dbSettings, string hostName, int serviceIndex, ServiceTypes serviceType)
        {
            using (var context = dbSettings.CreateContext())
            {
                var service = context.Services.AsNoTracking()
                    .SingleOrDefault(p => p.HostName.ToLower() == hostName.ToLower() && p.ServiceIndex == serviceIndex && p.ServiceType == serviceType);
                if (service == null)
                    throw new InvalidOperationException($"Service '{hostName}_{serviceType}_{serviceIndex}' does not exist in the database. Install and synchronize it using Brateria Designer first.");
                return service.Id;
            }
        }

        /// <summary>
        /// The row of the service this process runs as (Global.ActiveServiceId).
        /// </summary>
        public Services GetActiveServiceSettings(DataBaseSettings dbSettings)
        {
            using (var context = dbSettings.CreateContext())
            {
                return context.Services.AsNoTracking().Single(p => p.Id == Global.ActiveServiceId);
            }
        }

        /// <summary>
        /// All service rows, each with the active project of its kind (ActivatedProject).
        /// </summary>
        public List<Services> GetAllServices(DataBaseSettings dbSettings)
        {
            using (var context = dbSettings.CreateContext())
            {
                var projects = context.Projects.AsNoTracking().Where(p => p.IsActive).OrderBy(p => p.Id).ToList();
                var services = context.Services.AsNoTracking().ToList();
                foreach (var service in services)
                    service.ActivatedProject = projects.FirstOrDefault(p => p.ServiceType == service.ServiceType);
                return services;
            }
        }

        /// <summary>
        /// Writes the service's row (host, index and kind; display name and log folder), adding it
        /// when there is none, with the schema's polling interval of 300 seconds. Only a service of
        /// a licensed server is written.
        /// </summary>
        public void SynchronizeService(DataBaseSettings dbSettings, Services service, LicensedServer licensedServer)
        {
            if (licensedServer == null)
                throw new InvalidOperationException($"The server '{service.HostName}' is not licensed.");
            using (var context = dbSettings.CreateContext())
            {
                var row = context.Services.SingleOrDefault(p => p.HostName.ToLower() == service.HostName.ToLower() && p.ServiceIndex == service.ServiceIndex && p.ServiceType == service.ServiceType);
                if (row == null)
                {
                    row = new Services(service.ServiceType) { HostName = service.HostName, ServiceIndex = service.ServiceIndex, PollingInterval = 300 };
                    context.Services.Add(row);
                }
                row.DisplayName = service.DisplayName;
                row.LogFolder = service.LogFolder;
                context.SaveChanges();
                service.Id = row.Id;
            }
        }

        public void UpdateServiceState(DataBaseSettings dbSettings, ServiceStates state)
        {
            using (var context = dbSettings.CreateContext())
            {
                context.Services.Where(p => p.Id == Global.ActiveServiceId)
                    .ExecuteUpdate(s => s.SetProperty(p => p.State, state));
            }
        }
    }
}
