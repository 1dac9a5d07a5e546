using System;

class FreConfig
{
    /// <summary>
    /// Use the function below to return the path where FineReader Engine is installed.
    /// </summary>
    public static string GetDllFolder()
    {
        // Picks the folder by the bitness of the running process, not of the operating system, so
        // the engine binaries match the process.
        if (is64BitConfiguration())
        {
            return "C:\\Program Files\\ABBYY SDK\\12\\FineReader Engine\\Bin64";
        }
        return @"Directory\where\x86\dll\resides";
    }
    
    /// <summary>
    /// Use the function below to specify the customer project id.
    /// </summary>
    public static string GetCustomerProjectId()
    {
        return "YOUR_CUSTOMER_PROJECT_ID";
    }

    /// <summary>
    /// Use the function below to pecify the full path to the file containing licensing information if you 
    /// do not have any license deployed on this computer.
    /// </summary>
    public static string GetLicensePath()
    {
        return "";
    }

    /// <summary>
    /// Use the function below to specify the password if the license, specified by path GetLicensePath is protected.
    /// </summary>
    public static string GetLicensePassword()
    {
        return "";
    }

    /// <summary>
    /// Path to samples directory where ClassificationSample resides
    /// </summary>
    public static string GetSamplesFolder()
    {
        return "C:\\ProgramData\\ABBYY\\SDK\\12\\FineReader Engine\\Samples";
    }

    private static bool is64BitConfiguration()
    {
        // Pointer size is 8 bytes only in a 64-bit process. A 32-bit process on 64-bit Windows
        // gets 4.
        return IntPtr.Size == 8;
    }
}
namespace CEClassBuilder
{
    /// <summary>
    /// Base for the services. Each instance logs to the "LOG" event log with its own service name
    /// as source.
    /// </summary>
    public abstract class CEClassBuilderService : System.ServiceProcess.ServiceBase
    {
        protected System.Diagnostics.EventLog eventLog1;
        protected string serviceName;
        private System.ComponentModel.IContainer components;

        public CEClassBuilderService(string serviceName)
        {
            InitializeComponent();

            this.eventLog1 = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.eventLog1.Log = "LOG";
            this.eventLog1.Source = serviceName;
            // ServiceBase then records start, stop, pause and continue in the Application event
            // log.
            this.AutoLog = true;
            this.ServiceName = serviceName;

            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.ServiceName = "Service1";
        }
    }
}
