/*
 * Holds one shared KcExporter, created on the first InitializeKcExporter call; later calls keep
 * that instance, along with its original progress reporter and cancellation token.
 */
using CECommon.Structures;
using CEConnectorKC;
using System.Threading;

namespace SolveRia
{
    public static class StaticExporters
    {        
        public static KcExporter ExporterKC { get; set; }
        public static void InitializeKcExporter(System.IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            if (ExporterKC == null)
            {
                ExporterKC = new KcExporter(progress, 0, ct);
            }            
        }

               
        

    }
}
