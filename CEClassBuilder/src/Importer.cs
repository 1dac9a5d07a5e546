/*
 * Runs a polling worker that keeps classification models trained, and offers helper actions for a
 * designer. Each constructor except the test one reads a required JSON settings file, then
 * LoadSettings resolves and loads the activated XML configuration for the Import service. Execute
 * starts PollingLoop on its own thread. On its first pass the loop validates the licence and
 * fetches the service id and service settings from the database. Every pass then checks whether
 * the activated configuration changed or a publish is pending, trains each class locator, and
 * waits the polling interval on monitor. Stop cancels cts and pulses monitor to end that wait. All
 * messages go through the Add* helpers to the day's log file and, when set, to synch.
 */
using System;
using System.IO;
using System.Threading;

using CECommon;
using CECommon.Structures;
using System.Reflection;
using System.Net;
using System.Diagnostics;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CEActRecognition.Engines;
using CEActRecognition.Settings;
using CECommon.Exceptions;
using CEImport;
using CEImport.Data;

using FREngine;

using CEScriptObjects;
using System.ServiceProcess;

using Microsoft.Extensions.Configuration;
using CEImport.Settings;
using CEImport.ComponentProcess;
using CEClassBuilder.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CEActMailNotification.Settings;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace CEClassBuilder
{
    public sealed class Importer
    {

        #region Internal Enums
        public enum ValidationResult
        {
            Ok,
            ErrorStopService,
            ErrorIgnorePolling,
            ErrorRestartRequired
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Receives a formatted copy of every log line. It is null in the service constructor, so
        /// there messages only reach the log file.
        /// </summary>
        private IProgress<ProgressMessage> synch;
        private bool isRunAsService = false;
        /// <summary>
        /// Turns ProgressMessage reports into log calls through UpdateProgress. It is handed to
        /// ReportDataHandler and Trainer. The console constructor creates it; otherwise PollingLoop
        /// creates it on its first pass.
        /// </summary>
        private IProgress<ProgressMessage> progress = null;
        /// <summary>
        /// Created by Execute and cancelled by Stop. PollingLoop checks it after each pass and
        /// again after each wait.
        /// </summary>
        private CancellationTokenSource cts;
        public Thread ThreadWorker { get; set; }
        /// <summary>
        /// Gates licence validation and the database lookups to the first pass. It is cleared right
        /// after the service id lookup, so later passes reuse ActiveServiceSettings.
        /// </summary>
        private bool isFirstPolling { get; set; } = true;

        /// <summary>
        /// Config file name taken when PollingLoop starts; every pass compares it with a freshly
        /// resolved name to notice an activation change.
        /// </summary>
        private string ActiveConfig = null;
        /// <summary>
        /// Shared by Monitor.Wait in PollingLoop and Monitor.PulseAll in Stop; both calls require
        /// holding this lock.
        /// </summary>
        private object monitor = new object();
        private IConfiguration Configuration = null;
        private CEBaseSettings baseSettings;
        private ServiceBase Service { get; set; }

        /// <summary>
        /// Serialises log file appends from the threads of this instance.
        /// </summary>
        private readonly object thisLock = new object();
        #endregion

        #region Constructors
        public Importer(bool isRunAsService)
        {
            // The path from UriBuilder is URI-escaped, so UnescapeDataString turns sequences such
            // as %20 back into spaces before the directory is taken.
            var path = Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().Location).Path);
            path = Path.GetDirectoryName(path);
            var configFilesDir = Path.Combine(path);
            // optional: false makes Build throw when the settings file is missing beside the
            // assembly. Any failure in LoadSettings is rethrown out of the constructor.
            var builder = new ConfigurationBuilder()
                .SetBasePath(configFilesDir)
                .AddJsonFile("brateria.appsettings.json", optional: false, reloadOnChange: true);

            Configuration = builder.Build();
            this.isRunAsService = isRunAsService;
            LoadSettings(Configuration);
        }

        public Importer(IProgress<ProgressMessage> synch)
        {
            // Unlike the service constructor, this one reads the settings file from the current
            // working directory, not from the assembly folder.
            var configFilesDir = Directory.GetCurrentDirectory();
            var builder = new ConfigurationBuilder()
                .SetBasePath(configFilesDir)
                .AddJsonFile("brateria.appsettings.json", optional: false, reloadOnChange: true);

            Configuration = builder.Build();

            Global.ExecutingAssembly = ExecutingAssembly.ImportApplication;
            progress = new ConsoleProgress<ProgressMessage>(data => UpdateProgress(data));

            // Assigned before LoadSettings so that the "Loaded configuration file" message already
            // reaches the caller.
            this.synch = synch;
            LoadSettings(Configuration);
        }

        /// <summary>
        /// Designer entry (connection and mail tests): the configuration is the one the designer
        /// has open, so none is read here; messages are echoed through synch.
        /// </summary>
        public Importer(IProgress<ProgressMessage> synch, bool isTest)
        {
            // Configuration and baseSettings stay null here, so nothing that reads loaded settings
            // has data on this instance.
            this.synch = synch;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Set on the first polling pass from the database; its PollingInterval sets how long each
        /// wait lasts.
        /// </summary>
        public Services ActiveServiceSettings { get; set; }

        /// <summary>
        /// The PST files in the folder (and its sub folders when the account's ImportPstRecursive)
        /// whose names match the account's FileNamePattern.
        /// </summary>
        public List<CEFileInfo> ListPstFiles(BaseAccountSettings account, string folder)
        {
            // An empty pattern becomes ".*", which matches any name. IsMatch is unanchored and
            // tested against the file name only, so the pattern "inv" matches "old_inv_2.pst" in
            // any case.
            Regex fileNamePattern = new Regex(string.IsNullOrEmpty(account.FileNamePattern) ? ".*" : account.FileNamePattern, RegexOptions.IgnoreCase);
            // ToList materialises the lazy enumeration, so an unreadable subfolder met during a
            // recursive search throws here and no partial list is returned.
            return Directory.EnumerateFiles(folder, "*.pst", account.ImportPstRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(p => fileNamePattern.IsMatch(Path.GetFileName(p)))
                .Select(p => new CEFileInfo(p))
                .ToList();
        }

        /// <summary>
        /// Sends a test mail to the address through the profile's SMTP server.
        /// </summary>
        public void SendTestMail(OutgoingMailSettings settings, string to, CancellationToken ct, IProgress<object> progress)
        {
            var message = new MimeMessage();
            // MailboxAddress.Parse throws on a malformed From or recipient address before any
            // connection is opened.
            message.From.Add(MailboxAddress.Parse(settings.From));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = "Test mail";
            message.Body = new TextPart("plain") { Text = "Test mail sent by " + Environment.MachineName };

            using (var client = new SmtpClient())
            {
                progress?.Report("Connecting to " + settings.HostName + ":" + settings.Port);
                // SecureSocketOptions.Auto lets MailKit choose TLS from the port and the server's
                // STARTTLS offer.
                client.Connect(settings.HostName, settings.Port, SecureSocketOptions.Auto, ct);
                // Authentication runs only when a user name is set; a null password is sent as an
                // empty string.
                if (!string.IsNullOrEmpty(settings.UserName))
                    client.Authenticate(settings.UserName, settings.PassWord ?? "", ct);
                client.Send(message, ct);
                // The using block disposes the client on any failure, so the "sent" report at the
                // end is only made after a successful send.
                client.Disconnect(true, ct);
            }
            progress?.Report("Test mail sent to " + to);
        }

        /// <summary>
        /// Writes the licence report of reportDate's month (licence, servers, add-ons and the usage
        /// counted that month) as LicenseReport_server_yyyyMM.txt to the report archive folder, when
        /// one is set, and returns the report. Refused without a licence in force.
        /// </summary>
        public string GenerateLicenseReport(ReportDataHandler dataHandler, bool settingsExist, CEBaseSettings settings, DateTime reportDate, License license)
        {
            if (license == null)
                throw new InvalidOperationException("No valid licence is loaded.");
            var report = new System.Text.StringBuilder();
            report.AppendLine("Licence: " + license.Id + " - " + license.EndUserName + " (" + license.ResellerName + ")");
            report.AppendLine("Servers: " + string.Join(", ", license.Servers.Select(p => p.Name)));
            report.AppendLine("Add-ons: " + string.Join(", ", license.Addons));
            // Usage dates are strings matched by prefix, so the report month formatted as yyyy-MM
            // selects every counter whose Date begins with that year and month.
            foreach (Usage usage in license.CountersImport.Where(p => p.Date.StartsWith(reportDate.ToString("yyyy-MM"))))
            {
                // Each figure adds the one-time and yearly counters, e.g. DocCountOneTime 3 and
                // DocCountYearlyStats 4 print "documents 7".
                report.AppendLine(usage.Date + ": documents " + (usage.DocCountOneTime + usage.DocCountYearlyStats) + ", processes " + (usage.ProcessCountOneTime + usage.ProcessCountYearlyStats));
            }
            if (!string.IsNullOrEmpty(settings.LicenseSettings.LicenseReportArchivePath))
                File.WriteAllText(Path.Combine(settings.LicenseSettings.LicenseReportArchivePath, "LicenseReport_" + LicenseSettings.ServerName + "_" + reportDate.ToString("yyyyMM") + ".txt"), report.ToString());
            return report.ToString();
        }

        public FolderSettings FolderSettings { get { return baseSettings.FolderSettings; } }

        public static string GetAssemblyDirectory()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().Location);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        public static string getAssemblyFileName()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().Location);
            return Uri.UnescapeDataString(uri.Path);
        }


        public CEBaseSettings BaseSettings {
            get { return baseSettings; }
        }

        /// <summary>
        /// baseSettings is replaced before loading, so after a failed load a partly filled instance
        /// stays in place. The failure is logged and rethrown to the caller.
        /// </summary>
        public void LoadSettings(IConfiguration configuration)
        {
            baseSettings = new CEBaseSettings();
            try
            {
                // The global connection string is used to find which configuration file is
                // activated for the Import service type.
                var configFile = baseSettings.GetActivatedConfigFileName(configuration.GetConnectionString("0:global"), ServiceTypes.Import);

                baseSettings.LoadFromXml(configFile, false, false);
                BaseSettings.SetLastPublishRefresh();
                // The log file name is set only after the XML load, so it follows the loaded
                // logging settings.
                baseSettings.LoggingSettings.CurrentLogFileName = baseSettings.LoggingSettings.GetLogFileName();

                AddMessage($"Loaded configuration file: {configFile}", 0);

            }
            catch (Exception ex)
            {
                AddErrMessage($"Error loading settings: {ex.Message} - {ex.StackTrace}", ex, null, false);
                throw;
            }

        }

        /// <summary>
        /// Licence load failures are only logged here; the polling pass goes on.
        /// </summary>
        private void ValidateLicense()
        {
            try
            {
                AddMessage("Validating license", 0);
                baseSettings.LicenseSettings.LoadLicense();
            }
            catch (Exception ex)
            {
                AddErrMessage("Error validating license: " + ex.Message + " : " + ex.StackTrace, ex, null, false);
            }
        }

        /// <summary>
        /// The worker thread is set to STA before Start, since apartment state cannot be changed
        /// once a thread is running. Only Windows has COM apartments: elsewhere the thread starts
        /// without one.
        /// </summary>
        public void Execute(ServiceBase service)
        {
            // Kept so PollingLoop can stop the service and write to its event log.
            Service = service;

            try
            {
                cts = new CancellationTokenSource();
                ThreadWorker = new Thread(PollingLoop);
                ThreadWorker.TrySetApartmentState(ApartmentState.STA);
                ThreadWorker.Start();
            }
            catch (Exception ex)
            {
                AddErrMessage("ERROR: " + ex.Message + " : " + ex.StackTrace, ex, null, true);
                throw;
            }
        }


        /// <summary>
        /// In a non-interactive process, while a pass is still running, Stop blocks and checks
        /// IsExecutionFinished once a second; an interactive caller returns at once.
        /// </summary>
        public void Stop()
        {
            if (IsExecutionFinished)
                AddBlockMessage("Service stop was requested. Application is not currently processing and will be stopped", 0);

            lock (monitor)
            {
                // Cancelling under the lock and pulsing wakes a worker sleeping in Monitor.Wait so
                // it sees the cancellation without waiting out the interval.
                cts.Cancel();
                Monitor.PulseAll(monitor);
            }

            if (!IsExecutionFinished)
            {
                AddBlockMessage("Service stop was requested. Application is in progress and will attempt to wait for processing to finish", 0);
                if (!Environment.UserInteractive)
                {
                    while (!IsExecutionFinished)
                        Thread.Sleep(1000);
                }
            }
        }
        /// <summary>
        /// Static, so it is shared by every Importer. It is false while a pass runs and set true at
        /// the end of a pass, on each handled error and in the finally block.
        /// </summary>
        public static Boolean IsExecutionFinished { get; set; }

        #endregion

        #region Private Methods
        private void PollingLoop()
        {
            // A DNS host name of up to 15 characters is replaced by MachineName; a longer one is
            // used as is, e.g. a 20-character DNS name is kept whole.
            string hostname = System.Net.Dns.GetHostName().Length <= 15 ? System.Environment.MachineName : System.Net.Dns.GetHostName();
            var args = System.Environment.GetCommandLineArgs();
            // The service id is the first argument after the program path. A missing or
            // non-numeric argument throws here, before the try, and escapes the worker thread.
            int svcId = int.Parse(args[1]);

            // Baseline for the per-pass comparison further down.
            ActiveConfig = baseSettings.GetActivatedConfigFileName(Configuration.GetConnectionString("0:global"), ServiceTypes.Import);
            try
            {
                while (true)
                {
                    #region Main polling
                    if (progress == null)
                        progress = new ConsoleProgress<ProgressMessage>(data => UpdateProgress(data));
                    IsExecutionFinished = false;
                    // Each pass writes to the log file of the current day.
                    baseSettings.LoggingSettings.CurrentLogFileName = baseSettings.LoggingSettings.GetLogFileName();

                    // A new handler is built every pass and bound to the cancellation token.
                    var reportData = new ReportDataHandler(null, this.progress, cts.Token);


                    try
                    {
                        AddMessage("===============================================Polling Start===============================================", 0);

                        if (isFirstPolling)
                        {
                            ValidateLicense();
                        }

                        try
                        {
                            if (isFirstPolling)
                            {
                                // The database lookup runs only while no positive service id is
                                // held globally.
                                if (Global.ActiveServiceId <= 0)
                                    Global.ActiveServiceId = reportData.GetActiveServiceId(BaseSettings.DataBaseSettings, hostname, svcId, ServiceTypes.Import);

                                isFirstPolling = false;

                                ActiveServiceSettings = reportData.GetActiveServiceSettings(baseSettings.DataBaseSettings);
                            }
                        }
                        catch (Exception ex)
                        {
                            AddErrMessage("Error synchronizing database: " + ex.Message, ex, null, false);
                            // The wrapper is not a StopApplicationException, so it lands in the
                            // general catch below, which logs it and waits for the next pass.
                            throw new FailedDatabaseConnectionException("Error connecting to Brateria database: " + ex.Message);
                        }

                        reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Polling);

                        var newcfg = baseSettings.GetActivatedConfigFileName(Configuration.GetConnectionString("0:global"), ServiceTypes.Import);
                        // Only in service mode, compared ordinally without case. A new non-empty
                        // name throws PublishRequiredException, which leaves the loop and the
                        // thread. An empty name means deactivation: the service is stopped and the
                        // loop returns.
                        if (isRunAsService && !ActiveConfig.Equals(newcfg, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!string.IsNullOrWhiteSpace(newcfg))
                            {
                                progress.Report(new ProgressMessage($"Activated config changed to '{newcfg}'... Restarting service!"));
                                throw new PublishRequiredException($"Activated config changed to '{newcfg}'... Restarting service!");
                            }
                            else
                            {
                                progress.Report(new ProgressMessage("Activated config was deactivated... Stopping service!"));
                                reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                                Service.Stop();
                                AddMessage("===============================================Polling End===============================================", 0);
                                return;
                            }
                        }

                        // The activated name is resolved again here; a pending publish also leaves
                        // through PublishRequiredException.
                        if (isRunAsService && baseSettings.CheckPublishPending(baseSettings.GetActivatedConfigFileName(Configuration.GetConnectionString("0:global"), ServiceTypes.Import)))
                        {
                            progress.Report(new ProgressMessage("Publish pending... Restarting service!"));
                            AddMessage("===============================================Polling End===============================================", 0);
                            throw new PublishRequiredException("Publish pending... Restarting service!");
                        }

                        AddMessage("Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString()
                + " - Last saved: " + BaseSettings.ModifiedDateTime.ToString()
                + " - Process Id: " + Process.GetCurrentProcess().Id.ToString(), 0);

                        AddMessage("Validating Configuration", 0);

                        //Generates new models
                        foreach (ClassLocator loc in LocatorsCollection.ClassLocators)
                        {
                            // Each locator has its own try, so a failed training is logged and the
                            // next locator still runs.
                            try
                            {
                                if (string.IsNullOrWhiteSpace(loc.ModelTrainingFolder) || string.IsNullOrWhiteSpace(loc.ModelFileName))
                                {
                                    AddBlockMessage("Executing training for classifier " + loc.Name, 0);
                                }

                                PerformTraining(loc);
                            }
                            catch (Exception ex)
                            {
                                AddErrMessage("Error resuming internal pending processes: " + ex.Message, ex, null, true);
                            }
                        }


                        AddMessage("===============================================Polling End===============================================", 0);
                        // Set before the Idle state update so a waiting Stop can return.
                        IsExecutionFinished = true;
                        reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Idle);

                        // Checked before waiting so a stop that arrived during the pass ends the
                        // loop now.
                        if (cts.Token.IsCancellationRequested)
                        {
                            AddBlockMessage("Polling aborted...", 0);
                            reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                            return;
                        }

                        AddBlockMessage($"Next polling starting in {ActiveServiceSettings.PollingInterval} seconds...", 0);

                        lock (monitor)
                        {
                            // Wait releases monitor while sleeping and returns early on Stop's
                            // PulseAll; the loop then checks the token again.
                            Monitor.Wait(monitor, TimeSpan.FromSeconds((int)ActiveServiceSettings.PollingInterval));

                            if (cts.Token.IsCancellationRequested)
                            {
                                AddBlockMessage("Polling aborted...", 0);
                                reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                                return;
                            }
                        }

                    }
                    catch (StopApplicationException ex)
                    {
                        AddErrMessage("Fatal error causing the service to stop: " + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, ex, null, false);

                        if (!Environment.UserInteractive)
                        {
                            AddMessage("===============================================Polling End===============================================", 0);
                            IsExecutionFinished = true;
                            Service.EventLog.WriteEntry("Service was stopped because of fatal error: " + ex.Message, EventLogEntryType.Error);
                            Service.Stop();

                        }
                        else
                        {
                            AddMessage("===============================================Polling End===============================================", 0);
                        }
                        reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                        return;
                    }
                        catch (RestartRequiredException ex)
                    {
                        if (!Environment.UserInteractive)
                        {
                            AddMessage("===============================================Polling End===============================================", 0);
                            IsExecutionFinished = true;
                            Service.EventLog.WriteEntry("Service will be restarted because of fatal error: " + ex.Message, EventLogEntryType.Error);
                            progress.Report(new ProgressMessage("Attempting to resolve issues... Restarting service in 60 seconds!"));
                            Thread.Sleep(60000);
                            throw;
                        }
                        else
                        {
                            AddMessage("===============================================Polling End===============================================", 0);
                            reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                            return;
                        }
                    }
                    catch (PublishRequiredException)
                    {
                        // A failed state update is ignored so the original
                        // PublishRequiredException is the one rethrown.
                        try
                        {
                            IsExecutionFinished = true;
                            reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                        }
                        catch (Exception)
                        {
                        }
                        throw;
                    }
                    catch (Exception ex)
                    {
                        AddErrMessage("ERROR: " + ex.Message + " : " + ex.StackTrace, ex, null, false);

                        AddMessage("===============================================Polling End===============================================", 0);
                        IsExecutionFinished = true;

                        if (cts.Token.IsCancellationRequested)
                        {
                            AddBlockMessage("Polling aborted...", 0);
                            reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                            return;
                        }

                        AddBlockMessage($"Next polling starting in {ActiveServiceSettings.PollingInterval} seconds...", 0);
                        lock (monitor)
                        {
                            Monitor.Wait(monitor, TimeSpan.FromSeconds((int)ActiveServiceSettings.PollingInterval));

                            if (cts.Token.IsCancellationRequested)
                            {
                                AddBlockMessage("Polling aborted...", 0);
                                try
                                {
                                    reportData.UpdateServiceState(baseSettings.DataBaseSettings, ServiceStates.Unknown);
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }

                    }

                    // The engine is unloaded after every completed pass, and again in finally
                    // however the loop exits.
                    AbbyyEngine.UnloadEngine();
                    IsExecutionFinished = true;
                    #endregion
                }
            }
            finally
            {

                AbbyyEngine.UnloadEngine();
                IsExecutionFinished = true;
            }
        }

        private void PerformTraining(ClassLocator loc)
        {
            Trainer trainer = new Trainer(progress, loc);
            trainer.InitializeTrainingData();
            trainer.Train();
        }

        /// <summary>
        /// Waits up to five seconds for a ".lck" file next to the log, then deletes it and writes
        /// anyway: five one-second sleeps, then the sixth check deletes it. Errors while appending
        /// or closing are swallowed.
        /// </summary>
        private void LogMessageToFile(string msg, string logFile)
        {
            if (baseSettings.LoggingSettings.Enabled)
            {
                lock (thisLock)
                {
                    var count = 0;
                    while (File.Exists(logFile + ".lck"))
                    {
                        if (count < 5)
                        {
                            count++;
                            Thread.Sleep(1000);
                        }
                        else
                            File.Delete(logFile + ".lck");
                    }

                    StreamWriter sw = null;
                    try
                    {
                        sw = File.AppendText(logFile);
                        sw.WriteLine(msg);
                    }
                    catch (Exception)
                    {
                    }

                    finally
                    {
                        try
                        {
                            sw.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void UpdateProgress(ProgressMessage data)
        {
            // Debug text is logged, indented by two tabs, only when the logging ProgressType is
            // Debug. Error reports that have a DocProcess or ask for mail take the document
            // overload; others take the process-id overload. Other types are dropped.
            switch (data.Type)
            {
                case ProgressTypes.Normal:
                    AddMessage(data.Text, data.processId);
                    break;
                case ProgressTypes.Debug:

                    if (BaseSettings.LoggingSettings.ProgressType == ProgressTypes.Debug)
                        AddMessage("\t\t" + data.Text, data.processId);
                    break;
                case ProgressTypes.Block:
                    AddBlockMessage(data.Text, data.processId);
                    break;
                case ProgressTypes.Error:
                    if (data.DocProcess != null || data.IsSendMail)
                        AddErrMessage(data.Text, data.Exception, data.DocProcess as BaseDocumentProcess, data.IsSendMail);
                    else
                        AddErrMessage(data.Text, data.Exception, false, data.processId);
                    break;
            }
        }

        /// <summary>
        /// Produces lines such as "&lt;timestamp&gt; - Thread 7 : [PID=42] text". A processId of 0
        /// leaves out the PID tag.
        /// </summary>
        private void AddMessage(string strMessage, int processId)
        {
            if (BaseSettings != null)
            {
                LogMessageToFile(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Thread "
                       + Thread.CurrentThread.ManagedThreadId.ToString()
                       + " : " + (processId == 0 ? "" : "[PID=" + processId.ToString() + "] ") + strMessage,
                        baseSettings.LoggingSettings.CurrentLogFileName);
            }
            if (synch != null)
            {
                synch.Report(new ProgressMessage(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Thread "
                        + Thread.CurrentThread.ManagedThreadId.ToString() + " : "
                        + (processId == 0 ? "" : "[PID=" + processId.ToString() + "] ") + strMessage));
            }
        }

        /// <summary>
        /// Same layout as AddMessage, with the text framed by runs of dashes so block markers stand
        /// out in the log.
        /// </summary>
        private void AddBlockMessage(string strMessage, int processId)
        {
            if (BaseSettings != null)
            {
                LogMessageToFile(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Thread "
                       + Thread.CurrentThread.ManagedThreadId.ToString()
                       + " : " + (processId == 0 ? "" : "[PID=" + processId.ToString() + "] ")
                       + "-----------------" + strMessage + "-----------------",
                        baseSettings.LoggingSettings.CurrentLogFileName);
            }
            if (synch != null)
            {
                synch.Report(new ProgressMessage(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - Thread "
                       + Thread.CurrentThread.ManagedThreadId.ToString() + " : "
                       + (processId == 0 ? "" : "[PID=" + processId.ToString() + "] ")
                       + "-----------------" + strMessage + "-----------------"));
            }
        }

        /// <summary>
        /// Records the exception on the document process as an Import activity. The PID tag prefers
        /// EntityProcess.Id and falls back to ProcessId, e.g. EntityProcess.Id 0 and ProcessId 12
        /// give "[PID=12] ". File lines carry no timestamp; synch gets the text without the PID,
        /// and the stack trace as a separate message only when it is non-empty.
        /// </summary>
        private void AddErrMessage(string strMessage, Exception e, BaseDocumentProcess docProcess, bool bSendMail)
        {
            // Log error message
            if (docProcess != null)
                docProcess.AddException(new ProcessException(new ActivityContainer { ActivityType = ActivityTypes.Import }, e));

            string processId = (docProcess?.EntityProcess != null) && docProcess.EntityProcess.Id != 0 ? "[PID=" + docProcess.EntityProcess.Id.ToString() + "] " : "";
            if (string.IsNullOrEmpty(processId))
                processId = (docProcess != null) && docProcess.ProcessId != 0 ? "[PID=" + docProcess.ProcessId.ToString() + "] " : "";

            LogMessageToFile("Thread "
                       + Thread.CurrentThread.ManagedThreadId.ToString()
                       + " ---> " + processId + strMessage + " <---"
                       + "\n\nStacktrace: " + e?.StackTrace + processId,
                        baseSettings.LoggingSettings.CurrentLogFileName);

            if (synch != null)
            {
                synch.Report(new ProgressMessage("Thread " + Thread.CurrentThread.ManagedThreadId.ToString()
                                + " ---> " + strMessage + " <---"));

                if (!string.IsNullOrEmpty(e?.StackTrace))
                {
                    synch.Report(new ProgressMessage("Stacktrace: " + e.StackTrace));
                }
            }
        }

        private void AddErrMessage(string strMessage, Exception e, bool bSendMail, int processId)
        {
            // Same layout as the document overload, with the PID taken directly from processId; 0
            // leaves it out.
            string processNumber = processId == 0 ? "" : "[PID=" + processId.ToString() + "] ";
            LogMessageToFile("Thread "
                       + Thread.CurrentThread.ManagedThreadId.ToString()
                       + " ---> " + processNumber + strMessage + " <---"
                       + "\n\nStacktrace: " + e?.StackTrace + processNumber,
                        baseSettings.LoggingSettings.CurrentLogFileName);

            if (synch != null)
            {
                synch.Report(new ProgressMessage("Thread " + Thread.CurrentThread.ManagedThreadId.ToString()
                                + " ---> " + strMessage + " <---"));

                if (!string.IsNullOrEmpty(e?.StackTrace))
                {
                    synch.Report(new ProgressMessage("Stacktrace: " + e.StackTrace));
                }
            }
        }

        #endregion


    }
}
