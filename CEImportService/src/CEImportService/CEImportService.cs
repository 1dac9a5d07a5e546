/*
 * Runs the importer as a service named by the OEMBuilds import-service name plus the first
 * command-line argument, logging to an event source of that same name. OnStart creates a
 * MainViewModel and passes it this service, and OnStop asks that same view model to stop. Errors
 * in either callback are written to the event log; only errors at start are rethrown.
 */
using CECommon;
using CEImportUI;
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace CEImportService
{
    public partial class CEImportService : ServiceBase
    {
        private string myServiceName;
        protected CEImportUI.MainViewModel importerGui;
        protected EventLog eventLog;

        public CEImportService()
        {
            InitializeComponent();

            // Index 0 is the program path, so index 1 is the first real argument; without one,
            // construction throws.
            ServiceName = OEMBuilds.ApplicationNameImportService + "_" + Environment.GetCommandLineArgs()[1];
            myServiceName = ServiceName;

            eventLog = new EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
            eventLog.Log = "";
            eventLog.Source = ServiceName;
            AutoLog = true;
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                myServiceName = OEMBuilds.ApplicationNameImportService + "_" + Environment.GetCommandLineArgs()[1];
                eventLog.WriteEntry(myServiceName + " starting...");

                importerGui = new CEImportUI.MainViewModel();
                importerGui.ExecuteByService(this);
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry(myServiceName + " error: " + ex.Message + " : " + ex.StackTrace, EventLogEntryType.Error);
                // Rethrowing lets the service controller see the start as failed.
                throw ex;
            }
        }

        protected override void OnStop()
        {
            try
            {
                eventLog.WriteEntry(myServiceName + " stopping...");
                importerGui.StopExecution();
            }
            catch (Exception ex)
            {
                // Stop errors are only logged, not rethrown.
                eventLog.WriteEntry(myServiceName + " error: " + ex.Message + " : " + ex.StackTrace, EventLogEntryType.Error);
            }
        }
    }
}
