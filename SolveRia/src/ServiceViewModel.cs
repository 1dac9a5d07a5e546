/*
 * Lists the import, class-builder and monitor Windows services installed on this machine, matches
 * each to its database record, and lets the user add, remove, start and stop them and read their
 * event logs. Turning EnableServiceCheck on rebuilds the Services list from the service controller
 * and starts a two-second DispatcherTimer whose ticks refresh each entry on a worker task. Adding
 * or removing writes an sc command into a temporary batch file, runs it hidden, and treats an
 * empty returned string as success. The ";name;" string in serviceNames, kept in step with
 * Services, is handed to the local handler to pick which event logs to load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using CECommon.Structures;
using CECommonUI;
using CEImport;
using CEImport.Settings;
using SolveRia.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Change notification goes through the inherited OnPropertyChanged. Worker tasks report back
    /// through Progress callbacks, which land in UpdateWindow on the UI thread.
    /// </summary>
    public class ServiceViewModel : TreeViewHeaderViewModel
    {
        /// <summary>
        /// Supplies the database settings for the service lookup and the temp folder where
        /// ExecuteServiceRequest writes its batch file.
        /// </summary>
        internal CEBaseSettings Settings;
        string serviceName;
        /// <summary>
        /// Holds every listed service name between semicolons, for example
        /// ";CEImportService_1;CEMonitorService;". Each name is therefore wrapped as ";name;", and
        /// RemoveService depends on that when it cuts one out.
        /// </summary>
        string serviceNames = @";";
        bool enableServiceCheck;
        public bool IsEventLogUpdating { get; set; }
        public bool isUpdatingEventLog = false;
        /// <summary>
        /// Local handler built once in the constructor. It is used only to load event logs for the
        /// names in serviceNames, and RefreshEventLogCommand is enabled only while it is set.
        /// </summary>
        IServiceHandler service;
        string serverName;
        /// <summary>
        /// Non-null only while checking is on. The tick handler stops it while it works and starts
        /// it again afterwards.
        /// </summary>
        DispatcherTimer timer;
        bool canRemoveService;
        bool canAddService;
        RadObservableCollection<EventLogInfo> eventLogInfos;
        RadObservableCollection<ServiceServerViewModel> services;
        ServiceServerViewModel selectedService;
        DelegateCommand removeServiceCommand;
        DelegateCommand addServiceCommand;
        DelegateCommand addMonitorServiceCommand;
        DelegateCommand addClassBuilderServiceCommand;
        DelegateCommand stopAllServicesCommand;
        DelegateCommand startAllServicesCommand;
        DelegateCommand refreshEventLogCommand;


        /// <summary>
        /// Sets up the tree node title and icon. It also builds the event-log handler for the
        /// licensed server name and the base import service name. No list is built here; that waits
        /// until EnableServiceCheck is set to true.
        /// </summary>
        public ServiceViewModel(CEBaseSettings settings, TreeViewItemViewModel parent) :
            base(false, Resources.ServiceView_Title, parent)
        {
            Settings = settings;
            serviceName = "CEImportService";

            serverName = LicenseSettings.ServerName;
            Icon = "/SolveRia;component/Images/a.services.png";
            service = new ServiceHandlerLocal(serverName, serviceName);
            canAddService = true;
        }

        /// <summary>
        /// Raises a change only when the value really changes, so bindings are not notified again
        /// for the same value.
        /// </summary>
        public bool CanRemoveService
        {
            get { return canRemoveService; }
            set
            {
                if (canRemoveService != value)
                {
                    canRemoveService = value;
                    OnPropertyChanged("CanRemoveService");
                }
            }
        }

        public bool CanAddService
        {
            get { return canAddService; }
            set
            {
                if (canAddService != value)
                {
                    canAddService = value;
                    OnPropertyChanged("CanAddService");
                }
            }
        }

        /// <summary>
        /// Created on first read, so bindings and UpdateEventLog always get a list and never null.
        /// </summary>
        public RadObservableCollection<EventLogInfo> EventLogInfos
        {
            get
            {
                if (eventLogInfos == null)
                {
                    eventLogInfos = new RadObservableCollection<EventLogInfo>();
                }
                return eventLogInfos;
            }
        }

        /// <summary>
        /// Created on first read. Code that uses the services field directly, such as the timer
        /// tick, relies on this getter having run first.
        /// </summary>
        public RadObservableCollection<ServiceServerViewModel> Services
        {
            get
            {
                if (services == null)
                {
                    services = new RadObservableCollection<ServiceServerViewModel>();
                }
                return services;
            }
        }

        /// <summary>
        /// Setting a new value also reapplies CanRemoveService and the per-row EnableUI flags
        /// through SetEnabledServiceServerView.
        /// </summary>
        public ServiceServerViewModel SelectedService
        {
            get { return selectedService; }
            set
            {
                if (selectedService != value)
                {
                    selectedService = value;
                    OnPropertyChanged("SelectedService");
                    SetEnabledServiceServerView();
                }
            }
        }

        /// <summary>
        /// Setting true rebuilds the list every time, even if checking is already on. The backing
        /// field becomes true only if at least one matching service was found. Setting false stops
        /// and drops the timer but leaves the list as it is.
        /// </summary>
        public bool EnableServiceCheck
        {
            get { return enableServiceCheck; }
            set
            {
                if (value)
                {
                    try
                    {
                        // Resets the name list to just the leading separator, because it is
                        // rebuilt below together with Services.
                        serviceNames = ";";
                        Services.Clear();
                        var serverName = LicenseSettings.ServerName;
                        var licensedServer = LicenseSettings.Servers.FirstOrDefault(p => p.Name.Equals(serverName, StringComparison.InvariantCultureIgnoreCase));
                        // If the current server is not among the licensed servers, the cleared
                        // list stays empty, the timer is left as it was, and enableServiceCheck is
                        // not changed.
                        if (licensedServer == null)
                        {
                            return;
                        }
                        var dataHandler = new ReportDataHandler();
                        // Database records are matched to installed services by host name, service
                        // index and service type.
                        List<CECommon.Structures.Services> dbServices = dataHandler.GetAllServices(Settings.DataBaseSettings);

                        // Reads the services installed on the local machine, sorted by name. A
                        // name can match only one of the three prefix tests below, so each service
                        // adds at most one row.
                        foreach (var service in ServiceController.GetServices().OrderBy(p => p.ServiceName))
                        {
                            if (service.ServiceName.StartsWith("CEImportService", StringComparison.OrdinalIgnoreCase))
                            {
                                // Import and class-builder names are expected as "Prefix_N", for
                                // example "CEImportService_2" gives index 2; a name with no "_N"
                                // suffix gives index 0. A suffix that is not a number throws here
                                // and is reported by the catch below.
                                var serviceIndex = service.ServiceName.Contains('_') ? int.Parse(service.ServiceName.Split('_')[1]) : 0;

                                // When no record matches, a new in-memory record with this index
                                // and host is built. It is appended to dbServices so any later
                                // lookup in this loop can find it.
                                var dbService = dbServices.FirstOrDefault(p => p.HostName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase) &&
                                                    p.ServiceIndex == serviceIndex && p.ServiceType == ServiceTypes.CEImportService);
                                if (dbService == null)
                                {
                                    dbService = new CECommon.Structures.Services(ServiceTypes.CEImportService)
                                    {
                                        ServiceIndex = serviceIndex,
                                        HostName = serverName
                                    };
                                    dbServices.Add(dbService);
                                }
                                
                                dbService.ServiceType = ServiceTypes.CEImportService;
                                var serviceModel = new ServiceServerViewModel(
                                    service.MachineName, 
                                    service.ServiceName, 
                                    dbService,
                                    this);
                                // Appends the name followed by a separator, keeping the ";name;"
                                // form that RemoveService and the event-log refresh rely on.
                                serviceNames = serviceNames + service.ServiceName + @";" ;
                                Services.Add(serviceModel);
                            }

                            // Class-builder services follow the same index and matching steps as
                            // the import services above, but with their own service type.
                            if (service.ServiceName.StartsWith("CEClassBuilderService", StringComparison.OrdinalIgnoreCase))
                            {
                                var serviceIndex = service.ServiceName.Contains('_') ? int.Parse(service.ServiceName.Split('_')[1]) : 0;

                                var dbService = dbServices.FirstOrDefault(p => p.HostName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase) &&
                                                    p.ServiceIndex == serviceIndex && p.ServiceType == ServiceTypes.CEClassBuilderService);
                                if (dbService == null)
                                {
                                    dbService = new CECommon.Structures.Services(ServiceTypes.CEClassBuilderService)
                                    {
                                        ServiceIndex = serviceIndex,
                                        HostName = serverName
                                    };
                                    dbServices.Add(dbService);
                                }

                                dbService.ServiceType = ServiceTypes.CEClassBuilderService;
                                var serviceModel = new ServiceServerViewModel(
                                    service.MachineName,
                                    service.ServiceName,
                                    dbService,
                                    this);
                                serviceNames = serviceNames + service.ServiceName + @";";
                                Services.Add(serviceModel);
                            }

                            // Only the exact name CEMonitorService is accepted, and it is always
                            // matched at index 1, the same index AddMonitorService gives it.
                            if (service.ServiceName.Equals("CEMonitorService", StringComparison.OrdinalIgnoreCase))
                            {
                                var dbService = dbServices.FirstOrDefault(p => p.HostName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase) &&
                                                    p.ServiceIndex == 1 && p.ServiceType == ServiceTypes.CEMonitorService);
                                if (dbService == null)
                                {
                                    dbService = new CECommon.Structures.Services(ServiceTypes.CEMonitorService)
                                    {
                                        ServiceIndex = 1,
                                        HostName = serverName
                                    };
                                    dbServices.Add(dbService);
                                }

                                dbService.ServiceType = ServiceTypes.CEMonitorService;
                                var serviceModel = new ServiceServerViewModel(
                                    service.MachineName,
                                    service.ServiceName,
                                    dbService,
                                    this);
                                serviceNames = serviceNames + service.ServiceName + @";";
                                Services.Add(serviceModel);
                            }
                        }

                        // The timer and the first event-log load start only when something was
                        // found. With an empty list, a timer left from an earlier call keeps
                        // running.
                        if (Services.Any())
                        {
                            // Detaches the old timer before replacing it, so repeated enabling
                            // never leaves two timers refreshing the same rows.
                            if (timer != null)
                            {
                                timer.Stop();
                                timer.Tick -= timer_Tick;
                            }
                            timer = new DispatcherTimer();
                            timer.Interval = new TimeSpan(0, 0, 0, 2);
                            timer.Tick += timer_Tick;
                            enableServiceCheck = value;
                            timer.Start();
                            UpdateEventLog();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageHandler.SendPopupError(Resources.Message_Error_ServiceEnableCheck_Title, ex.Message);
                    }
                }
                else
                {
                    // Turning the check off does not depend on the list; it only stops and
                    // releases the timer.
                    enableServiceCheck = value;
                    if (timer != null)
                    {
                        timer.Stop();
                        timer.Tick -= timer_Tick;
                        timer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Each command is created on first read, and its can-execute returns true, so the command
        /// is always enabled.
        /// </summary>
        public DelegateCommand RemoveServiceCommand
        {
            get
            {
                if (removeServiceCommand == null)
                {
                    removeServiceCommand = new DelegateCommand(p =>
                    {
                        RemoveService();
                    },
                        p =>
                        {
                            return true;
                        });
                }
                return removeServiceCommand;
            }
        }

        public DelegateCommand AddServiceCommand
        {
            get
            {
                if (addServiceCommand == null)
                {
                    addServiceCommand = new DelegateCommand(p =>
                    {
                        AddService();
                    },
                        p =>
                        {
                            return true;
                        });
                }
                return addServiceCommand;
            }
        }

        public DelegateCommand AddMonitorServiceCommand
        {
            get
            {
                if (addMonitorServiceCommand == null)
                {
                    addMonitorServiceCommand = new DelegateCommand(p =>
                    {
                        AddMonitorService();
                    },
                        p =>
                        {
                            return true;
                        });
                }
                return addMonitorServiceCommand;
            }
        }

        /// <summary>
        /// Its can-execute returns false, so this command stays disabled. Calling
        /// AddClassBuilderService directly throws.
        /// </summary>
        public DelegateCommand AddClassBuilderServiceCommand
        {
            get
            {
                if (addClassBuilderServiceCommand == null)
                {
                    addClassBuilderServiceCommand = new DelegateCommand(p =>
                    {
                        AddClassBuilderService();
                    },
                        p =>
                        {
                            return false;
                        });
                }
                return addClassBuilderServiceCommand;
            }
        }

        public DelegateCommand StopAllServicesCommand
        {
            get
            {
                if (stopAllServicesCommand == null)
                {
                    stopAllServicesCommand = new DelegateCommand(p =>
                    {
                        StopAllServices();
                    },
                        p =>
                        {
                            return true;
                        });
                }
                return stopAllServicesCommand;
            }
        }

        public DelegateCommand StartAllServicesCommand
        {
            get
            {
                if (startAllServicesCommand == null)
                {
                    startAllServicesCommand = new DelegateCommand(p =>
                    {
                        StartAllServices();
                    },
                        p =>
                        {
                            return true;
                        });
                }
                return startAllServicesCommand;
            }
        }

        /// <summary>
        /// Enabled only while the event-log handler exists, which the constructor always sets up.
        /// </summary>
        public DelegateCommand RefreshEventLogCommand
        {
            get
            {
                if (refreshEventLogCommand == null)
                {
                    refreshEventLogCommand = new DelegateCommand(p =>
                    {
                        UpdateEventLog();
                    },
                        p =>
                        {
                            return service != null;
                        });
                }
                return refreshEventLogCommand;
            }

        }

        /// <summary>
        /// Installs the next numbered import service, adds it to the list and the name string, and
        /// then re-runs EnableServiceCheck. That final step rebuilds the list from the installed
        /// services and restarts the timer, even after a failure.
        /// </summary>
        public void AddService()
        {
            var serviceString = "sc create \"{0}\" binPath= \"\\\"{1}\\\" \\\"{2}\\\"\"";
            var serviceIndex = 1;
            // Finds the first free number by walking import names in sorted order and moving up
            // each time a name ends with "_" and the current number. With _1 and _2 installed, the
            // result is 3; with only _2 installed, the result is 1.
            foreach (var service in Services.Where(p => p.ServiceType == ServiceTypes.CEImportService).OrderBy(s => s.ServiceName))
            {
                if (service.ServiceName.EndsWith(@"_" + serviceIndex.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    serviceIndex++;
                }
            }
            // Builds something like: sc create "CEImportService_3" binPath= "\"<base
            // dir>\CEImportService.exe\" \"3\"". The index becomes the service's command-line
            // argument, and the space after binPath= is part of sc's syntax.
            var serviceString2 = string.Format(serviceString, @"CEImportService_" + serviceIndex.ToString(),
                System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"CEImportService.exe"), serviceIndex);
            var error = ExecuteServiceRequest(serviceString2, @"CEImportService_" + serviceIndex.ToString());

            // An empty string from ExecuteServiceRequest means success; anything else is the batch
            // output or the exception text.
            if (String.IsNullOrEmpty(error))
            {
                var serviceModel = new ServiceServerViewModel(LicenseSettings.ServerName,
                    @"CEImportService_" + serviceIndex.ToString(),
                    new CECommon.Structures.Services(ServiceTypes.CEImportService),
                    this);
                Services.Add(serviceModel);
                serviceNames = serviceNames + @"CEImportService_" + serviceIndex.ToString() + @";";
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingService_Title, string.Format(Resources.Message_Error_AddingService, error));
            }
            EnableServiceCheck = true;
        }

        /// <summary>
        /// Always throws NotSupportedException, so class-builder services cannot be created from
        /// this view.
        /// </summary>
        public void AddClassBuilderService()
        {
            throw new NotSupportedException(
                "ABBYY ClassBuilder has been retired. Install the ONNX ClassBuilder with " +
                "tools/classifier/Install-Service.ps1 from the offline distribution.");
        }

        /// <summary>
        /// Installs the single monitor service under its fixed name with argument 1, then refreshes
        /// through EnableServiceCheck.
        /// </summary>
        public void AddMonitorService()
        {
            var serviceString = "sc create \"{0}\" binPath= \"\\\"{1}\\\" \\\"{2}\\\"\"";
            // Stops early if a monitor service is already listed, because only one is allowed per
            // server.
            var service = Services.Any(p => p.ServiceName.Equals(@"CEMonitorService", StringComparison.OrdinalIgnoreCase));
            if (service)
            {
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingService_Title, "A server can only contain 1 Monitor service");
                return;
            }
            var monitorService = @"CEMonitorService";
            var monitorPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"CEMonitorService.exe");

            var serviceString2 = string.Format(serviceString, monitorService, monitorPath, 1);
            var error = ExecuteServiceRequest(serviceString2, monitorService);

            if (String.IsNullOrEmpty(error))
            {
                // The new record is given the host name and index 1 so that it matches the lookup
                // EnableServiceCheck uses for monitor services.
                var service1 = new CECommon.Structures.Services(ServiceTypes.CEMonitorService)
                {
                    HostName = LicenseSettings.ServerName,
                    ServiceIndex = 1
                };

                var serviceModel = new ServiceServerViewModel(LicenseSettings.ServerName, monitorService,
                    service1,
                    this);
                Services.Add(serviceModel);
                serviceNames = serviceNames + monitorService + @";";
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingService_Title, string.Format(Resources.Message_Error_AddingService, error));
            }
            EnableServiceCheck = true;
        }

        /// <summary>
        /// Deletes the selected service after the user confirms. A running service is stopped
        /// first, because sc delete does not remove a service that is still running.
        /// </summary>
        void RemoveService()
        {
            if (SelectedService == null)
            {
                return;
            }
            var retval = MessageHandler.SendConfirm(Resources.ServiceView_Title, Resources.ServiceView_RemoveService);
            if (!retval)
            {
                return;
            }
            if (SelectedService.ServiceRunning)
            {
                SelectedService.StopService(false);
            }

            var serviceString = "sc delete \"{0}\"";
            var serviceString2 = string.Format(serviceString, SelectedService.ServiceName);

            // Passes an empty service name, so the batch file holds only the delete command and no
            // failure-recovery line.
            var error = ExecuteServiceRequest(serviceString2, "");
            if (String.IsNullOrEmpty(error))
            {
                // Cuts ";name;" down to ";", for example ";A;B;" becomes ";;B;" when A is removed.
                // The leftover empty entry does not affect the ";name;" form of the others.
                serviceNames = serviceNames.Replace(SelectedService.ServiceName + @";", @";");
                Services.Remove(SelectedService);
                // Clearing the selection reruns SetEnabledServiceServerView, which turns off every
                // row's UI.
                SelectedService = null;
                CanRemoveService = false;
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingService_Title, string.Format(Resources.Message_Error_RemovingService, error));
            }
        }

        /// <summary>
        /// Stops only the services that are running and shows a single summary popup. One failed
        /// stop reports "not all stopped", but the loop still tries the rest.
        /// </summary>
        void StopAllServices()
        {
            bool allStopped = true;
            foreach (ServiceServerViewModel service in Services)
            {
                if (service.ServiceRunning)
                {
                    var retVal = service.StopService(false);
                    if (!retVal)
                    {
                        allStopped = false;
                    }
                }
            }
            if (allStopped)
            {
                MessageHandler.SendPopupMessage(Resources.Message_StopService_Title, Resources.Message_StopService);
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_StopService_Title,
                    Resources.Message_Error_StopService_NotAllStopped);
            }
        }

        /// <summary>
        /// Same as StopAllServices in reverse: it tries to start each stopped service and reports
        /// one success or one failure.
        /// </summary>
        void StartAllServices()
        {
            bool allStarted = true;
            foreach (ServiceServerViewModel service in Services)
            {
                if (!service.ServiceRunning)
                {
                    var retVal = service.StartService(false);

                    if (!retVal)
                    {
                        allStarted = false;
                    }
                }
            }
            if (allStarted)
            {
                MessageHandler.SendPopupMessage(Resources.Message_StartService_Title, Resources.Message_StartService);
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_StartService_Title,
                   Resources.Message_Error_StartService_NotAllStarted);
            }
        }

        /// <summary>
        /// Runs one sc command through a temporary batch file and returns "" on success or an error
        /// text. An empty command returns "" at once. When nameService is given, a recovery line
        /// for that service is added after the command.
        /// </summary>
        internal string ExecuteServiceRequest(string commandToRun, string nameService)
        {
            if (string.IsNullOrEmpty(commandToRun))
            {
                return "";
            }
            var errorMsg = "";
            var stdOutput = new StringBuilder();
            // Always the same file name in the temp folder, so the file from an earlier run is
            // deleted first. If that delete fails, the method stops before running anything.
            var filename = System.IO.Path.Combine(Settings.FolderSettings.TempFolder, @"cmdService.bat");
            if (System.IO.File.Exists(filename))
            {
                var retVal = DeleteFile(filename);
                if (!retVal)
                {
                    return "Error removing the batch process file";
                }
            }
            var sb = new StringBuilder();
            sb.AppendLine(commandToRun);
            if (!string.IsNullOrEmpty(nameService))
            {
                // Sets the service to restart 1000 ms after each of its first three failures. The
                // failure count resets after 86400 seconds, which is one day.
                sb.AppendLine(@"SC failure " + nameService + @" reset= 86400 actions= restart/1000/restart/1000/restart/1000");
            }
            System.IO.File.WriteAllText(filename, sb.ToString());

            using (var process = new System.Diagnostics.Process())
            {
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.FileName = filename;
                // Output is gathered asynchronously, so it is read only after the wait below; the
                // captured text is what gets returned on a nonzero exit code.
                process.OutputDataReceived += (sender, args) => stdOutput.AppendLine(args.Data);
                try
                {
                    process.Start();
                    process.BeginOutputReadLine();
                    // Waits at most five seconds for the batch run to finish.
                    process.WaitForExit(5000);
                    // ExitCode throws if the process is still running, so a timeout is reported
                    // through the catch below.
                    if (process.ExitCode != 0)
                    {
                        UpdateWindow("Error: " + stdOutput.ToString());
                        errorMsg = stdOutput.ToString();
                    }
                }
                catch (Exception ex)
                {
                    UpdateWindow("Error: " + ex.Message);
                    errorMsg = ex.Message;

                }
            }
            // The file is removed after every run whatever the outcome. A failed delete is only
            // shown in the window and does not change the returned result.
            DeleteFile(filename);
            return errorMsg;
        }

        /// <summary>
        /// Turns a delete exception into false and shows the message through UpdateWindow, so
        /// callers never have to handle it.
        /// </summary>
        bool DeleteFile(string filename)
        {
            try
            {
                System.IO.File.Delete(filename);
                return true;
            }
            catch (Exception ex)
            {
                UpdateWindow("Error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Updates the remove flag and row enabling after the selection changes. The unnumbered
        /// base CEImportService cannot be removed, and only the selected row keeps its UI enabled.
        /// </summary>
        void SetEnabledServiceServerView()
        {
            if (selectedService != null)
            {
                // The comparison is exact and case-sensitive. Only a service named exactly
                // CEImportService is protected, while CEImportService_1 and the others can still
                // be removed.
                if (@"CEImportService" != selectedService.ServiceName)
                {
                    CanRemoveService = true;
                }
                else
                {
                    CanRemoveService = false;
                }
            }
            else
            {
                CanRemoveService = true;
            }

            // Reads the services field directly, so it depends on Services having been read at
            // least once before.
            foreach (ServiceServerViewModel vm in services)
            {
                if (selectedService == null)
                {
                    vm.EnableUI = false;
                }
                else
                {
                    vm.EnableUI = (selectedService == vm);
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread every two seconds while checking is on and starts one
        /// refresh per row.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (timer != null)
            {
                // Stopping during the loop keeps ticks from piling up. Because UpdateService is
                // not awaited, the timer starts again once every refresh has been launched, not
                // when they finish.
                timer.Stop();
                try
                {
                    foreach (ServiceServerViewModel vm in services)
                    {
                        UpdateService(vm);
                    }
                }
                catch (Exception ex)
                {
                    MessageHandler.SendError(ex.Message);
                }
                timer.Start();
            }
        }

        /// <summary>
        /// Refreshes one row on a worker task. A row that is still busy with an earlier refresh is
        /// skipped, so slow rows are not run twice at once.
        /// </summary>
        async void UpdateService(ServiceServerViewModel vm)
        {
            if (vm.IsServiceStateUpdating)
            {
                return;
            }
            var cts = new CancellationTokenSource();
            // The Progress object is created on the UI thread, so its callback runs there too, and
            // UpdateWindow can raise property changes safely.
            var progress = new Progress<object>(data =>
            {
                UpdateWindow(data);
            });
            try
            {
                // The token source is never cancelled here, so the OperationCanceledException
                // catch below runs only if the row's update throws it itself.
                await Task.Run(() => vm.UpdateAll(cts.Token, progress));
            }
            catch (OperationCanceledException)
            {
                //     Canceled
            }
            catch (Exception ex)
            {
                UpdateWindow("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts a background event-log load. It does nothing while a load is already in progress,
        /// and it reports errors to UpdateWindow instead of throwing.
        /// </summary>
        async void UpdateEventLog()
        {
            if (IsEventLogUpdating)
            {
                return;
            }
            var cts = new CancellationTokenSource();
            var progress = new Progress<object>(data =>
            {
                UpdateWindow(data);
            });

            try
            {
                // Calls the overload that takes a token, which runs off the UI thread.
                await Task.Run(() => UpdateEventLog(cts.Token, progress));
            }
            catch (OperationCanceledException)
            {
                //     Canceled
            }
            catch (Exception ex)
            {
                UpdateWindow("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It loads the logs for the current name list, then replaces the
        /// bound collection on the UI thread.
        /// </summary>
        void UpdateEventLog(CancellationToken cancellationToken, IProgress<object> progress)
        {
            IsEventLogUpdating = true;
            // Copies the current name list to the handler, so the logs follow any services added
            // or removed since the last refresh.
            service.ServiceNames = serviceNames;
            service.RefreshEventLogs();
            // The collection is bound to the view, so it is cleared and refilled through the
            // dispatcher instead of from this worker thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                EventLogInfos.Clear();
                EventLogInfos.AddRange(service.EventLogInfos);
            }));
            IsEventLogUpdating = false;
        }

        /// <summary>
        /// Receives progress data on the UI thread. It raises change notices for a row's state,
        /// logon, start mode, name and running flags, or for EventLogInfo on this view model; any
        /// other data is ignored.
        /// </summary>
        void UpdateWindow(object data)
        {
            if (data is ServiceServerViewModel)
            {
                (data as ServiceServerViewModel).OnPropertyChanged("ServiceStateString");
                (data as ServiceServerViewModel).OnPropertyChanged("ServiceLogonName");
                (data as ServiceServerViewModel).OnPropertyChanged("ServiceStartMode");
                (data as ServiceServerViewModel).OnPropertyChanged("ServiceName");

                (data as ServiceServerViewModel).OnPropertyChanged("ServiceStopped");
                (data as ServiceServerViewModel).OnPropertyChanged("ServiceRunning");
            }
            // Raises the change on this view model, not on the log entry, so bindings to
            // EventLogInfo read it again.
            if (data is EventLogInfo)
            {
                OnPropertyChanged("EventLogInfo");
            }
        }
    }
}
