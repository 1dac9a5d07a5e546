/*
 * Entry point: builds the single import service and passes it to ServiceBase.Run, which blocks
 * while the service runs.
 */
using CECommon;
using CEImportUI;
using System.ServiceProcess;

namespace CEImportService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new CEImportService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
