/*
 * View model for one Windows service on one server, backing a Telerik-based view that starts,
 * stops, reconfigures and synchronizes that service. Every action goes through an IServiceHandler
 * created in the constructor, and its result code becomes a popup through MessageHandler.
 * Credential editing is a two-step toggle: the first ChangeService call opens the editor and the
 * second saves the entered values. UpdateAll refreshes the handler's state and hands this instance
 * to a progress reporter, and the public OnPropertyChanged lets other code refresh the bound text
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows;
using CEImport;
using CECommon.Structures;
using CECommonUI;
using System.Threading;

namespace SolveRia
{
    public class ServiceServerViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// Handler for the service; it is created in the constructor and every command, state
        /// string and credential change goes through it.
        /// </summary>
        private IServiceHandler service;
        /// <summary>
        /// True while the credential editor is open; it drives the editor's visibility and the text
        /// of the change/save button.
        /// </summary>
        private bool isChangeCreds;

        // Commands
        private DelegateCommand startServiceCommand;
        private DelegateCommand stopServiceCommand;
        private DelegateCommand changeServiceCommand;
        private DelegateCommand synchronizeCommand;
        /// <summary>
        /// Display name of the server, with "." already resolved to the licensed server name.
        /// </summary>
        private string serverName;
        private bool enableUI;

        /// <summary>
        /// The handler is built from the raw servName, so "." is passed through to it unchanged
        /// while only the displayed name is resolved. ChangeServiceAuto runs before Settings is
        /// assigned, so it must rely only on the handler and the Cred* properties, not on
        /// Settings-based members.
        /// </summary>
        public ServiceServerViewModel(string servName, string serviceName, CECommon.Structures.Services settings, ServiceViewModel parent)
        {
            this.Parent = parent;
            // Set the server name
            if (servName == ".")
            {
                this.serverName = CEImport.Settings.LicenseSettings.ServerName;
            }
            else
            {
                this.serverName = servName;
            }

            // Create the service
            service = new ServiceHandlerLocal(servName, serviceName);

            // If it is the same as the machine the designer is running on
            if (this.serverName.Equals(CEImport.Settings.LicenseSettings.ServerName, StringComparison.OrdinalIgnoreCase))
            {
                // Auto update credentials
                ChangeServiceAuto();
            }

            this.Settings = settings;
        }

        /// <summary>
        /// Configuration record for this service, supplying the display name, type and activated
        /// project shown by the view.
        /// </summary>
        private CECommon.Structures.Services Settings { get; set; }
        public ServiceViewModel Parent { get; set; }
        public bool IsServiceStateUpdating { get; set; }
        /// <summary>
        /// Combines the name with the handler's server state, for example "SRV01 - Running", or
        /// with the connecting message while the state string is still null or empty.
        /// </summary>
        public string ServerName { get { return this.serverName + " - " + (string.IsNullOrEmpty(this.service.ServerStateString) ? Properties.Resources.Message_Connecting : this.service.ServerStateString); } }
        /// <summary>
        /// Falls back to the handler's service name when no display name is configured or it is
        /// only whitespace.
        /// </summary>
        public string ServiceDisplayName { get { return string.IsNullOrWhiteSpace(Settings.DisplayName) ? service?.ServiceName : Settings.DisplayName; } }
        public string ActivatedConfig
        {
            get
            {
                if (Settings.ActivatedProject != null)
                {
                    return Settings.ActivatedProject.Name;
                }
                else
                {
                    return "<None>";
                }
            }
        }
        public string ServiceName { get { return service?.ServiceName; } }
        public ServiceTypes ServiceType { get { return Settings.ServiceType; } }
        public string ServiceStartMode { get { return this.service?.StartMode; } }

        public string ServiceStateString { get { return this.service?.ServiceStateString; } }
        /// <summary>
        /// Exact, case-sensitive comparison with the handler's state text, so "stopped" would not
        /// count as stopped.
        /// </summary>
        public bool ServiceStopped { get { return service.ServiceStateString.Equals("Stopped"); } }
        public bool ServiceRunning { get { return service.ServiceStateString.Equals("Running"); } }

        public string ServiceLogonName { get { return this.service?.ServiceLogonName; } }

        public string CredUser { get; set; }
        private string CredPassword { get; set; }
        public string CredStartMode { get; set; }

        /// <summary>
        /// A new list is built on every read, so bindings get a fresh three-item list each time.
        /// </summary>
        public List<string> CredStartModesList { get { return new List<string>() { "Automatic", "Manual", "Disabled" }; } }

        /// <summary>
        /// Raises a change notification only when the value really changes, so setting the same
        /// value twice notifies once.
        /// </summary>
        public bool EnableUI
        {
            get
            {
                return enableUI;
            }
            set
            {
                if (enableUI != value)
                {
                    enableUI = value;
                    OnPropertyChanged("EnableUI");
                }
            }
        }

        /// <summary>
        /// The credential editor is shown only while isChangeCreds is true.
        /// </summary>
        public Visibility ChangeCredentialsVisibility { get { return isChangeCreds ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// The button text follows the toggle: it reads as save while editing and as change
        /// otherwise.
        /// </summary>
        public string ChangeCredentialsText { get { return isChangeCreds ? Properties.Resources.ServiceServerView_SaveCredentials : Properties.Resources.ServiceServerView_ChangeCredentials; } }

        #region Commands

        /// <summary>
        /// Each command is created lazily on first read and then reused. Its can-execute test
        /// checks that the handler is not null, and the constructor always assigns one.
        /// </summary>
        public DelegateCommand StartServiceCommand
        {
            get
            {
                if (startServiceCommand == null)
                {
                    startServiceCommand = new DelegateCommand(p => this.StartService(true), p => service != null);
                }
                return startServiceCommand;
            }
        }

        public DelegateCommand StopServiceCommand
        {
            get
            {
                if (stopServiceCommand == null)
                {
                    stopServiceCommand = new DelegateCommand(p => this.StopService(true), p => service != null);
                }
                return stopServiceCommand;
            }
        }

        public DelegateCommand ChangeServiceCommand
        {
            get
            {
                if (changeServiceCommand == null)
                {
                    changeServiceCommand = new DelegateCommand(p => this.ChangeService(), p => service != null);
                }
                return changeServiceCommand;
            }
        }

        public DelegateCommand SynchronizeCommand
        {
            get
            {
                if (synchronizeCommand == null)
                {
                    synchronizeCommand = new DelegateCommand(p => this.SynchronizeService(), p => service != null);
                }
                return synchronizeCommand;
            }
        }

        #endregion

        /// <summary>
        /// Starts the service on Parent server
        /// </summary>
        /// <param name="showMessage">Whether to show a popup with the result</param>
        public bool StartService(bool showMessage = true)
        {
            bool retval = true;
            try
            {
                // The return value is true only when the handler reports NO_ERROR. An error popup
                // is raised only for codes whose integer value is positive, and only when
                // showMessage is set.
                ServiceErrorCodes result = service.StartService();
                retval = (result == ServiceErrorCodes.NO_ERROR);

                if (result == ServiceErrorCodes.NO_ERROR && showMessage)
                {
                    MessageHandler.SendPopupMessage(Properties.Resources.Message_StartService_Title, Properties.Resources.Message_StartService);
                }

                if ((int)result > 0 && showMessage)
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_StartService_Title, result.ToString());
                }

                // Notifies the view so that the displayed state is read again from the handler.
                OnPropertyChanged("ServiceStateString");
            }
            catch (Exception e)
            {
                // Failures are reported through an error popup instead of being rethrown to the
                // command.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_StartService_Title, e.Message + Environment.NewLine + Properties.Resources.Message_Error_StartService);
            }
            return retval;
        }

        /// <summary>
        /// Stops the service on Parent server
        /// </summary>
        /// <param name="showMessage">Whether to show a popup with the result</param>
        public bool StopService(bool showMessage = true)
        {
            bool retval = false;
            try
            {
                // Mirrors StartService: the return value is true only for NO_ERROR, and popups
                // appear only when showMessage is set.
                ServiceErrorCodes result = service.StopService();
                retval = (result == ServiceErrorCodes.NO_ERROR);

                if (result == ServiceErrorCodes.NO_ERROR && showMessage)
                {
                    MessageHandler.SendPopupMessage(Properties.Resources.Message_StopService_Title, Properties.Resources.Message_StopService);
                }

                if ((int)result > 0 && showMessage)
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_Error_StopService_Title, result.ToString());
                }

                OnPropertyChanged("ServiceStateString");
            }
            catch (Exception e)
            {
                // Unlike StartService, the exception popup shows only the exception message.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_StopService_Title, e.Message);
            }

            return retval;
        }

        /// <summary>
        /// Toggles the credentials editing and saves the credentials of the service on Parent server
        /// </summary>
        private void ChangeService()
        {
            try
            {
                // On the first call nothing is saved and the editor opens. On the second call the
                // entered user, password and start mode are sent and the editor closes.
                if (isChangeCreds)
                {
                    // Change the credentials
                    ServiceErrorCodes result = service.ChangeServiceCredentials(this.CredUser, this.CredPassword, this.CredStartMode, this.ServiceName, false);

                    if (result == ServiceErrorCodes.NO_ERROR)
                    {
                        MessageHandler.SendPopupMessage(Properties.Resources.Message_UpdateCredentials_Title, Properties.Resources.Message_UpdateCredentials);
                    }

                    if ((int)result > 0)
                    {
                        MessageHandler.SendPopupError(Properties.Resources.Message_Error_UpdatingCredentials_Title, result.ToString());
                    }
                }

                // Toggle between the edit and display of the credentials
                isChangeCreds = !this.isChangeCreds;
                OnPropertyChanged("ChangeCredentialsText");
                OnPropertyChanged("ChangeCredentialsVisibility");
            }
            catch (Exception e)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_UpdatingCredentials_Title, e.Message);
            }
        }

        /// <summary>
        /// Changes the services on Parent server to the current credentials + password
        /// </summary>
        private void ChangeServiceAuto()
        {
            try
            {
                // Don't allow default system service connections...
                bool validAccount = !string.IsNullOrEmpty(this.CredUser) && !this.CredUser.Equals("localsystem", StringComparison.OrdinalIgnoreCase);
                if (validAccount)
                {
                    // Update the credentials
                    ServiceErrorCodes result = service.ChangeServiceCredentials(this.CredUser, this.CredPassword, this.CredStartMode, this.ServiceName, true);
                    if (result == ServiceErrorCodes.NO_ERROR)
                    {
                        MessageHandler.SendPopupMessage(Properties.Resources.Message_UpdateCredentials_Title, Properties.Resources.Message_UpdateCredentials);
                    }

                    if ((int)result > 0)
                    {
                        MessageHandler.SendPopupError(Properties.Resources.Message_Error_UpdatingCredentials_Title, result.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_UpdatingCredentials_Title, e.Message);
            }
        }

        /// <summary>
        /// Will synchronize the service settings with the report database
        /// </summary>
        void SynchronizeService()
        {
            try
            {
                // The licensed server name is used for the lookup, not this view model's server
                // name; the local variable hides the field of the same name.
                string serverName = CEImport.Settings.LicenseSettings.ServerName;
                // FirstOrDefault yields null when no licensed server matches, and that null is
                // passed on to the synchronization.
                CEImport.Settings.LicensedServer licensedServer = CEImport.Settings.LicenseSettings.Servers.FirstOrDefault(p => p.Name.Equals(serverName, StringComparison.InvariantCultureIgnoreCase));
                // Combines the database settings of the parent view model with this service's own
                // settings.
                new ReportDataHandler().SynchronizeService(Parent.Settings.DataBaseSettings, this.Settings, licensedServer);
                MessageHandler.SendPopupMessage("Service synchronized", "This service can now be mapped to a project on the services page in the portal.");
            }
            catch (Exception e)
            {
                MessageHandler.SendPopupError("Error synchronizing service", e.Message);
            }
        }

        /// <summary>
        /// Will update the server and service state
        /// </summary>
        /// <param name="progress">The progress reporter</param>
        internal void UpdateAll(CancellationToken cancellationToken, IProgress<object> progress)
        {
            // The flag is set around a synchronous refresh; its setter raises no change
            // notification.
            IsServiceStateUpdating = true;
            this.service.RefreshServer(progress);
            // Reports the view model itself, so the progress handler receives this instance and
            // can raise notifications on it.
            progress.Report(this);
            IsServiceStateUpdating = false;
        }

        /// <summary>
        /// Hides the base method with a public one so that code outside this class can raise change
        /// notifications for its properties.
        /// </summary>
        public new void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
