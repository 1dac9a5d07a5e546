/*
 * Runs an importer as a Windows service named after the process's first command-line argument. The
 * constructor sets that name and an event log whose source matches it. OnStart creates a
 * MainViewModel and hands it this service; OnStop asks it to stop. Start and stop errors are
 * written to the event log, but only start errors are rethrown.
 */
using System.ServiceProcess;
using System.Diagnostics;
using System.ComponentModel;
using CEImportUI;

namespace CEClassBuilderService
{
    public class CEImportService : ServiceBase
    {
        private string myServiceName;

        protected MainViewModel importerGui;
        protected EventLog eventLog;
        private System.ComponentModel.IContainer components = null;

        public CEImportService()
        {
            // InitializeComponent sets the bare "CEImportService" first, so the instance name
            // below replaces it.
            InitializeComponent();

            // Index 1 is the first argument after the executable path, so an argument of "A" gives
            // "CEImportService_A"; if there is no argument, this throws and the service is never
            // created.
            ServiceName = "CEImportService_"+ System.Environment.GetCommandLineArgs()[1];
            myServiceName = ServiceName;

            eventLog = new EventLog();
            ((System.ComponentModel.ISupportInitialize)(eventLog)).BeginInit();
            eventLog.Log = "";
            // Using the instance name as the source lets each instance's entries be told apart.
            eventLog.Source = ServiceName;
            AutoLog = true;
            ((System.ComponentModel.ISupportInitialize)(eventLog)).EndInit();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Built from the process arguments again, not from the args that OnStart receives.
                myServiceName = "CEImportService_" + System.Environment.GetCommandLineArgs()[1];
                eventLog.WriteEntry(myServiceName + " starting...");

                importerGui = new MainViewModel();
                importerGui.ExecuteByService(this);
            }
            catch (System.Exception ex)
            {
                eventLog.WriteEntry(myServiceName + " error: " + ex.Message + " : " + ex.StackTrace, EventLogEntryType.Error);
                // Rethrowing after logging makes the start fail instead of leaving a service that
                // runs without an importer.
                throw ex;
            }
        }

        protected override void OnStop()
        {
            try {
                eventLog.WriteEntry(myServiceName + " stopping...");
                // importerGui is only set in OnStart, so if start failed before creating it, this
                // throws, and the catch below logs it instead of failing the stop.
                importerGui.StopExecution();
            } catch (System.Exception ex){
                eventLog.WriteEntry(myServiceName + " error: " + ex.Message + " : " + ex.StackTrace, EventLogEntryType.Error);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Basic service setup
        private void InitializeComponent()
        {
            ServiceName = "CEImportService";
        }

    }

    static class Program
    {
        static void Main()
        {
            // Run blocks until the service stops.
            ServiceBase.Run(new ServiceBase[] { new CEImportService() });
        }
    }
}
