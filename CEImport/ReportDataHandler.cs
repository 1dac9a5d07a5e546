using System;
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
