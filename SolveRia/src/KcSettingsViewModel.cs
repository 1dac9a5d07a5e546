/*
 * Builds the settings screen for an export profile: it connects the shared KC exporter, fills four
 * bindable lists of batch classes, document classes, folder classes and form types, and keeps the
 * saved profile's choices and field mappings in step with them. Initialize calls ConnectToKc. When
 * no exporter exists yet, ConnectToKc checks the registry, initializes and logs in on a worker
 * task, then calls LoadCollections. The constructor and UpdateSubElements call LoadCollections
 * directly, but only when the exporter's batch class cache already exists. The selection
 * properties read and write the ExportSettings behind SelectedProfile and cascade: a new batch
 * class refills the document and folder lists, and a new document class refills the form types.
 * Three field mapping view models hold the field links for the batch, document and folder classes,
 * and they are repointed whenever one of those classes changes.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEConnectorKC.Exceptions;
using CEConnectorKC.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Inherits SelectedProfile, IsBusy, BusyContent, the cts token source and OnPropertyChanged
    /// from SettingsProfileViewModel, because none of them is declared in this class.
    /// </summary>
    public class KcSettingsViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// Picks one of the global KC authentication profiles for Settings.AuthenticationSettings.
        /// It is built once in the constructor and exposed only through a getter.
        /// </summary>
        ProfileStringSelectViewModel authenticationVM;

        /// <summary>
        /// Each mapping view model starts with the class saved in the profile. The matching class
        /// setter, or LoadCollections, repoints it when the class or its available fields change.
        /// </summary>
        KcFieldMappingsViewModel batchFieldMappingsVM;
        KcFieldMappingsViewModel documentFieldMappingsVM;
        KcFieldMappingsViewModel folderFieldMappingsVM;

        /// <summary>
        /// Backing fields for the four lists. The properties create them on first access, so other
        /// code reaches them only through BatchClasses, FormTypes, DocumentClasses and
        /// FolderClasses and never sees null.
        /// </summary>
        RadObservableCollection<CEContentType> batchClasses;
        RadObservableCollection<CEContentType> formTypes;
        RadObservableCollection<CEContentType> documentClasses;
        RadObservableCollection<CEContentType> folderClasses;

        public KcSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
            this.authenticationVM = new ProfileStringSelectViewModel(Properties.Resources.KcAuthenticationView_Authentication_Title, CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles, Settings.AuthenticationSettings, typeof(KcAuthenticationViewModel), Settings, this);
            // The `as CEContentType` cast gives null when the saved class is of another type or is
            // missing. In that case the mapping view model starts without a base class.
            this.batchFieldMappingsVM = new KcFieldMappingsViewModel(Settings.BatchClass as CEContentType, this, Properties.Resources.KcFieldMapping_BatchFields);
            this.documentFieldMappingsVM = new KcFieldMappingsViewModel(Settings.DocumentClass as CEContentType, this, Properties.Resources.KcFieldMapping_DocumentFields);
            this.folderFieldMappingsVM = new KcFieldMappingsViewModel(Settings.FolderClass as CEContentType, this, Properties.Resources.KcFieldMapping_FolderFields);
            // Lists are filled here only when an earlier connection has already cached the batch
            // classes. Otherwise they stay empty until Initialize connects.
            if (StaticExporters.ExporterKC != null && StaticExporters.ExporterKC.BatchClassesCached != null)
            {
                LoadCollections();
            }
        }

        /// <summary>
        /// Returns true when the exporter already existed or the connect sequence ran to its end.
        /// Returns false after cancellation or any other exception; both of those paths dispose and
        /// null the shared exporter, so the next call starts the whole sequence again.
        /// </summary>
        protected async Task<bool> ConnectToKc()
        {
            CEExportConnector connector = null;
            // Every status line, including the error traces reported from the catch block, goes
            // through SendMessage into BusyContent and the message handler.
            var progress = new ConsoleProgress<ProgressMessage>(data => {
                SendMessage(data);
            });
            try
            {
                progress.Report(new ProgressMessage("KC start"));
                // The whole sequence runs only when no shared exporter exists. With one present,
                // the method returns true at once and does not reload the lists.
                if (StaticExporters.ExporterKC == null)
                {
                    // A new token source is made for each attempt and disposed in finally, so its
                    // token is valid only for the length of this call.
                    cts = new CancellationTokenSource();
                    progress.Report(new ProgressMessage("KC before task"));
                    IsBusy = true;
                    // The registry check, initialization and login run on a worker thread while
                    // IsBusy shows the busy state. If the token passed here is already cancelled,
                    // the await throws an OperationCanceledException, which the first catch
                    // handles.
                    await Task.Run(() =>
                    {
                        progress.Report(new ProgressMessage("KC in task"));
                        // Reads from the 32-bit node of the local machine hive.
                        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\wow6432node\\Kofax Image Products\\Ascent Capture\\3.0");
                        if (registryKey != null)
                        {
                            progress.Report(new ProgressMessage("KC key found"));
                            string versionString = registryKey.GetValue("CurrentVersion") as string;
                            // A missing key, or a CurrentVersion that does not start with "1",
                            // throws the version exception. For example, "11.0" and "10.5" pass
                            // and "9.0" throws. A key with no string CurrentVersion value passes.
                            if (versionString != null && !versionString.StartsWith("1"))
                                throw new InvalidKofaxCaptureVersionException(Properties.Resources.Message_Error_Kofax_Version);
                        }
                        else
                        {
                            progress.Report(new ProgressMessage("KC key not found"));
                            throw new InvalidKofaxCaptureVersionException(Properties.Resources.Message_Error_Kofax_Version);
                        }
                        progress.Report(new ProgressMessage("KC before initialize"));
                        // The login calls below use StaticExporters.ExporterKC, so initialization
                        // has to come before them.
                        StaticExporters.InitializeKcExporter(progress, this.cts.Token);
                        progress.Report(new ProgressMessage("KC after intialize"));
                        // Both login branches sit inside this check. When the profile collection
                        // is missing, no login is attempted and the exporter is only
                        // initialized and then disposed.
                        if (CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles != null)
                        {
                            progress.Report(new ProgressMessage("KC check auth profile"));
                            // If any password-based profile exists, the first such profile
                            // supplies the credentials. Otherwise the login is tried with empty
                            // credentials in the else branch.
                            if (CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.Any(p => (p as AuthenticationSettings).AuthenticationType == AuthenticationTypes.KCPasswordBased))
                            {
                                progress.Report(new ProgressMessage("KC auth prof match"));
                                AuthenticationSettings defaultAuthenticationSettings = CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.First(p => (p as AuthenticationSettings).AuthenticationType == AuthenticationTypes.KCPasswordBased) as AuthenticationSettings;
                                // The profile was picked by its password-based type, so its
                                // UserName and PassWord are the values passed to the login.
                                string username = (defaultAuthenticationSettings.AuthenticationType == AuthenticationTypes.KCPasswordBased) ? defaultAuthenticationSettings.UserName : "";
                                string password = (defaultAuthenticationSettings.AuthenticationType == AuthenticationTypes.KCPasswordBased) ? defaultAuthenticationSettings.PassWord : "";
                                progress.Report(new ProgressMessage($"KC before LoginToRuntimeSession: {username}"));
                                AuthenticationSettings authenticationSettings = StaticExporters.ExporterKC.LoginToRuntimeSession(username, password);
                                if (authenticationSettings != null)
                                {
                                    progress.Report(new ProgressMessage("KC after LoginToRuntimeSession"));
                                    // Password-based settings returned by the login replace the
                                    // stored profile whose name matches ignoring case, so the list
                                    // holds one entry per name. For example, a returned "Admin"
                                    // replaces a stored "admin".
                                    if (authenticationSettings.AuthenticationType == AuthenticationTypes.KCPasswordBased)
                                    {
                                        CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.Remove(CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.FirstOrDefault(p => p.Name.ToLower().Equals(authenticationSettings.Name.ToLower())));
                                        CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.Add(authenticationSettings);
                                    }

                                    progress.Report(new ProgressMessage("KC before preload objects"));
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_BatchClasses));
                                    // Each cached list is read in turn, with a splash message
                                    // before it, so the progress text shows which list is being
                                    // reached.
                                    var batchClassesKC = StaticExporters.ExporterKC.BatchClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_DocumentClasses));
                                    var docClassesKC = StaticExporters.ExporterKC.DocumentClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_FolderClasses));
                                    var folderClassesKC = StaticExporters.ExporterKC.FolderClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_FormTypes));
                                    var formTypesKC = StaticExporters.ExporterKC.FormTypesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_Connected));
                                }
                                else
                                {
                                    // A failed password login only reports through progress and
                                    // does not throw. The method still goes on to LoadCollections
                                    // and returns true.
                                    progress.Report(new ProgressMessage("KC error connect"));
                                    progress.Report(new ProgressMessage(Properties.Resources.Message_Error_ConnectKofax));
                                }
                            }
                            else
                            {
                                progress.Report(new ProgressMessage("KC before LoginToRuntimeSession no Auth"));
                                progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_Connecting));
                                AuthenticationSettings authenticationSettings = StaticExporters.ExporterKC.LoginToRuntimeSession("", "");
                                if (authenticationSettings != null)
                                {
                                    progress.Report(new ProgressMessage("KC after LoginToRuntimeSession no Auth"));
                                    if (authenticationSettings.AuthenticationType == AuthenticationTypes.KCPasswordBased)
                                    {
                                        CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.Remove(CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.FirstOrDefault(p => p.Name.ToLower().Equals(authenticationSettings.Name.ToLower())));
                                        CEImport.Settings.ProfilesCollection.KcAuthenticationProfiles.Add(authenticationSettings);
                                    }

                                    progress.Report(new ProgressMessage("KC before preload objects no auth"));
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_BatchClasses));
                                    var batchClassesKC = StaticExporters.ExporterKC.BatchClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_DocumentClasses));
                                    var docClassesKC = StaticExporters.ExporterKC.DocumentClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_FolderClasses));
                                    var folderClassesKC = StaticExporters.ExporterKC.FolderClassesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_FormTypes));
                                    var formTypesKC = StaticExporters.ExporterKC.FormTypesCached;
                                    progress.Report(new ProgressMessage(Properties.Resources.SplashScreen_KC_Connected));
                                }
                                else
                                {
                                    progress.Report(new ProgressMessage("KC error connect"));
                                    // Unlike the password branch, a failed empty-credential login
                                    // sends an error straight to the message handler. It still
                                    // does not stop the method.
                                    MessageHandler.SendError(Properties.Resources.Message_Error_ConnectKofax);
                                }
                            }
                        }
                        // Reached on every path through the task that does not throw, and before
                        // LoadCollections reads the exporter's caches after the await.
                        StaticExporters.ExporterKC.Dispose();
                    }, this.cts.Token);

                    progress.Report(new ProgressMessage("KC before loadcollections"));
                    // Runs after the worker task has finished, so the lists are rebuilt only once
                    // the login and cache reads are complete.
                    LoadCollections();
                    progress.Report(new ProgressMessage("KC after loadcollections"));
                }
                return true;
            }
            catch (OperationCanceledException)
            {
                // On cancellation the shared exporter is disposed and cleared so the next call
                // retries from the start. The finally block still resets IsBusy and disposes the
                // token source.
                StaticExporters.ExporterKC?.Dispose();
                StaticExporters.ExporterKC = null;
                MessageHandler.SendMessage("Task cancelled");
            }
            catch (Exception ex)
            {
                // Any other failure is reported with its stack trace. Dispose runs in its own try
                // so that a throwing Dispose does not stop the exporter from being cleared or the
                // popup from being shown.
                progress.Report(new ProgressMessage($"KC error #1 {ex.Message} - {ex.StackTrace}"));
                try
                {
                    StaticExporters.ExporterKC?.Dispose();
                }
                catch (Exception ex1)
                {
                    progress.Report(new ProgressMessage($"KC error #2 {ex.Message} - {ex.StackTrace}"));
                }
                StaticExporters.ExporterKC = null;
                IsBusy = false;
                progress.Report(new ProgressMessage($"KC error #3 {ex.Message} - {ex.StackTrace}"));
                // The popup formats ex.Message into the connection error resource.
                MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_ConnectKofax, ex.Message));
            }
            finally
            {
                // Runs on success and failure alike, so IsBusy always ends false.
                if (cts != null)
                    cts.Dispose();
                IsBusy = false;
            }
            // Reached only after one of the catch blocks.
            return false;
        }

        /// <summary>
        /// Every message becomes the busy text. Error-type messages get a fixed prefix and go to
        /// SendError; every other type goes to SendMessage.
        /// </summary>
        protected override void SendMessage(ProgressMessage message)
        {
            base.BusyContent = message.Text;
            if (message.Type == ProgressTypes.Error)
            {
                MessageHandler.SendError("Error connecting to Kofax Capture: " + message.Text);
            }
            else
            {
                MessageHandler.SendMessage(message.Text);
            }
        }

        /// <summary>
        /// Rebuilds the lists from the exporter's caches while notifications are suspended, with
        /// each saved choice kept first. It then checks the saved field links against the fields
        /// now available and raises change events. Exceptions are caught and shown as two popups,
        /// so callers never see them.
        /// </summary>
        private void LoadCollections()
        {
            try
            {
                // Without cached batch classes nothing is loaded and a connect error popup is
                // shown. The lists keep whatever they held before.
                if (StaticExporters.ExporterKC.BatchClassesCached == null)
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, Properties.Resources.Message_Error_ConnectKofax);
                    return;
                }

                // Suspending notifications lets Clear and AddRange run without a change event per
                // item. All four lists resume together once they are built.
                BatchClasses.SuspendNotifications();
                FormTypes.SuspendNotifications();
                DocumentClasses.SuspendNotifications();
                FolderClasses.SuspendNotifications();

                if (Settings.BatchClass != null && !string.IsNullOrEmpty(Settings.BatchClass.Name))
                {
                    // Names are matched ignoring case by lowering both sides, so a saved
                    // "Invoices" matches a cached "invoices". A miss only raises a popup; the
                    // saved class is still listed.
                    var bcLoaded = StaticExporters.ExporterKC.BatchClassesCached.FirstOrDefault(p => p.Name.ToLower().Equals(Settings.BatchClass.Name.ToLower()));
                    if (bcLoaded == null)
                    {
                        MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_Kofax_BatchClass, Settings.BatchClass.Name));
                    }

                    BatchClasses.Clear();
                    // The saved object, not the cached one, stays at index 0 so the selection
                    // keeps its field links. It borrows the fields of the cached class. When the
                    // class is gone from the system, bcLoaded is null, AvailableFields becomes
                    // null, and the field cleanup below is skipped.
                    BatchClasses.Add(Settings.BatchClass as CEContentType);
                    (Settings.BatchClass as CEContentType).AvailableFields = bcLoaded?.AvailableFields;
                    // The cached match is left out by reference so the saved class is not listed
                    // twice. When bcLoaded is null, the whole cache follows the saved class.
                    BatchClasses.AddRange(StaticExporters.ExporterKC.BatchClassesCached.Where(p => p != bcLoaded));
                }
                else
                {
                    // With no named saved batch class, the whole cache is appended as is.
                    BatchClasses.AddRange(StaticExporters.ExporterKC.BatchClassesCached);
                }

                // The document, folder and form type lists are built only under a saved batch
                // class, because each is filtered by its parent's name.
                if (Settings.BatchClass != null)
                {
                    if (Settings.DocumentClass != null && !string.IsNullOrEmpty(Settings.DocumentClass.Name))
                    {
                        var bcLoaded = StaticExporters.ExporterKC.DocumentClassesCached.FirstOrDefault(p => p.Name.ToLower().Equals(Settings.DocumentClass.Name.ToLower()));
                        if (bcLoaded == null)
                        {
                            MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_Kofax_DocumentClass, Settings.DocumentClass.Name));
                        }

                        DocumentClasses.Clear();
                        DocumentClasses.Add(Settings.DocumentClass as CEContentType);
                        (Settings.DocumentClass as CEContentType).AvailableFields = bcLoaded?.AvailableFields;
                        // Keeps only the document classes whose Parent name equals the saved batch
                        // class name ignoring case. With batch "Invoices", classes under
                        // "INVOICES" stay and classes under "Orders" are dropped.
                        DocumentClasses.AddRange(StaticExporters.ExporterKC.DocumentClassesCached.Where(p => p != bcLoaded && p.Parent.Name.ToLower().Equals(Settings.BatchClass.Name.ToLower())));
                    }
                    else
                    {
                        // In this branch the parent name is matched with exact case.
                        DocumentClasses.AddRange(StaticExporters.ExporterKC.DocumentClassesCached.Where(p => p.Parent.Name.Equals(Settings.BatchClass.Name)));
                    }

                    if (Settings.FolderClass != null && !string.IsNullOrEmpty(Settings.FolderClass.Name))
                    {
                        // The folder class lookup compares names with exact case, unlike the batch
                        // and document lookups above.
                        var bcLoaded = StaticExporters.ExporterKC.FolderClassesCached.FirstOrDefault(p => p.Name.Equals(Settings.FolderClass.Name));
                        if (bcLoaded == null)
                        {
                            MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_Kofax_FolderClass, Settings.FolderClass.Name));
                        }

                        FolderClasses.Clear();
                        FolderClasses.Add(Settings.FolderClass as CEContentType);
                        (Settings.FolderClass as CEContentType).AvailableFields = bcLoaded?.AvailableFields;
                        FolderClasses.AddRange(StaticExporters.ExporterKC.FolderClassesCached.Where(p => p != bcLoaded && p.Parent.Name.ToLower().Equals(Settings.BatchClass.Name.ToLower())));
                    }
                    else
                    {
                        FolderClasses.AddRange(StaticExporters.ExporterKC.FolderClassesCached.Where(p => p.Parent.Name.ToLower().Equals(Settings.BatchClass.Name.ToLower())));
                    }

                    // Form types belong to a document class, so they are built only when a
                    // document class is saved. Their parent filter uses that class's name.
                    if (Settings.DocumentClass != null)
                    {
                        if (Settings.FormType != null && !string.IsNullOrEmpty(Settings.FormType.Name))
                        {
                            var bcLoaded = StaticExporters.ExporterKC.FormTypesCached.FirstOrDefault(p => p.Name.Equals(Settings.FormType.Name));
                            if (bcLoaded == null)
                            {
                                MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_Kofax_FormType, Settings.FormType.Name));
                            }

                            FormTypes.Clear();
                            // Unlike the three classes above, the form type takes no
                            // AvailableFields from its cached match, and no field cleanup follows
                            // for it.
                            FormTypes.Add(Settings.FormType as CEContentType);
                            FormTypes.AddRange(StaticExporters.ExporterKC.FormTypesCached.Where(p => p != bcLoaded && p.Parent.Name.ToLower().Equals(Settings.DocumentClass.Name.ToLower())));
                        }
                        else
                        {
                            FormTypes.AddRange(StaticExporters.ExporterKC.FormTypesCached.Where(p => p.Parent.Name.ToLower().Equals(Settings.DocumentClass.Name.ToLower())));
                        }
                    }
                }

                BatchClasses.ResumeNotifications();
                FormTypes.ResumeNotifications();
                DocumentClasses.ResumeNotifications();
                FolderClasses.ResumeNotifications();

                #region Remove/Clean Fields
                // Each field link whose name is missing from AvailableFields, compared ignoring
                // case, is offered for removal one at a time; declining keeps the link. With links
                // "Date" and "Total" and available fields "DATE", only "Total" is prompted. ToList
                // takes a snapshot so links can be removed during the loop.
                if (Settings.BatchClass != null && (Settings.BatchClass as CEContentType).AvailableFields != null)
                {
                    foreach (var f in Settings.BatchClass.FieldLinks.Where(p => !(Settings.BatchClass as CEContentType).AvailableFields.Any(q => q.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))).ToList())
                    {
                        if (MessageHandler.SendConfirm(Properties.Resources.Message_MissingField_Title, string.Format(Properties.Resources.Message_MissingBatchField, f.Name)))
                        {
                            Settings.BatchClass.FieldLinks.Remove(f);
                        }
                    }
                    // The mapping view model then gets the class's field list, whether or not any
                    // links were removed.
                    batchFieldMappingsVM.FieldCollectionKV = (Settings.BatchClass as CEContentType).AvailableFields;
                }

                // Unlike the batch check, the document and folder cleanups also require a
                // non-empty name.
                if (Settings.DocumentClass != null && !string.IsNullOrEmpty(Settings.DocumentClass.Name) && (Settings.DocumentClass as CEContentType).AvailableFields != null)
                {
                    foreach (var f in Settings.DocumentClass.FieldLinks.Where(p => !(Settings.DocumentClass as CEContentType).AvailableFields.Any(q => q.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))).ToList())
                    {
                        if (MessageHandler.SendConfirm(Properties.Resources.Message_MissingField_Title, string.Format(Properties.Resources.Message_MissingIndexField, f.Name)))
                        {
                            Settings.DocumentClass.FieldLinks.Remove(f);
                        }
                    }
                    documentFieldMappingsVM.FieldCollectionKV = (Settings.DocumentClass as CEContentType).AvailableFields;
                }

                if (Settings.FolderClass != null && !string.IsNullOrEmpty(Settings.FolderClass.Name) && (Settings.FolderClass as CEContentType).AvailableFields != null)
                {
                    foreach (var f in Settings.FolderClass.FieldLinks.Where(p => !(Settings.FolderClass as CEContentType).AvailableFields.Any(q => q.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))).ToList())
                    {
                        if (MessageHandler.SendConfirm(Properties.Resources.Message_MissingField_Title, string.Format(Properties.Resources.Message_MissingFolderField, f.Name)))
                        {
                            Settings.FolderClass.FieldLinks.Remove(f);
                        }
                    }
                    folderFieldMappingsVM.FieldCollectionKV = (Settings.FolderClass as CEContentType).AvailableFields;
                }

                #endregion

                // Raised after all lists and mappings are set, so bound controls re-read the
                // getters. The getters return the saved choice, or else the first item in each
                // list.
                OnPropertyChanged("BatchFieldMappingsVM");
                OnPropertyChanged("DocumentFieldMappingsVM");
                OnPropertyChanged("FolderFieldMappingsVM");
                OnPropertyChanged("BatchClass");
                OnPropertyChanged("DocumentClass");
                OnPropertyChanged("FormType");
                OnPropertyChanged("FolderClass");
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, string.Format(Properties.Resources.Message_Error_Kofax_BatchCollection, ex.Message));
                MessageHandler.SendPopupError(Properties.Resources.Message_KofaxConnection_Title, ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Any exception that escapes ConnectToKc shows an untitled popup and yields false.
        /// </summary>
        public override async Task<bool> Initialize()
        {
            try
            {
                return await ConnectToKc();
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(null, ex.Message);
            }
            return false;
        }

        public ProfileStringSelectViewModel AuthenticationVM
        {
            get
            {
                return this.authenticationVM;
            }
        }

        public KcFieldMappingsViewModel FolderFieldMappingsVM
        {
            get
            {
                return folderFieldMappingsVM;
            }
            set
            {
                folderFieldMappingsVM = value;
                OnPropertyChanged("FolderFieldMappingsVM");
            }
        }

        public KcFieldMappingsViewModel DocumentFieldMappingsVM
        {
            get
            {
                return documentFieldMappingsVM;
            }
            set
            {
                documentFieldMappingsVM = value;
                OnPropertyChanged("DocumentFieldMappingsVM");
            }
        }

        public KcFieldMappingsViewModel BatchFieldMappingsVM
        {
            get
            {
                return batchFieldMappingsVM;
            }
            set
            {
                batchFieldMappingsVM = value;
                OnPropertyChanged("BatchFieldMappingsVM");
            }
        }

        public CEContentType BatchClass
        {
            get
            {
                // Without a loaded cache, the getter adds the saved class to the list so the bound
                // selector can show it offline. It is added only once, and not at all when
                // there is no saved class.
                if (StaticExporters.ExporterKC == null || StaticExporters.ExporterKC.BatchClassesCached == null)
                {
                    if (Settings.BatchClass != null && !BatchClasses.Contains(Settings.BatchClass as CEContentType))
                        BatchClasses.Add(Settings.BatchClass as CEContentType);
                }
                return Settings.BatchClass as CEContentType;
            }
            set
            {
                // A null or unchanged value is ignored, so the batch class can't be cleared
                // through this setter. A new value needs ExporterKC to be present, because the
                // document and folder lists and the priority are all read from it.
                if (value != null && Settings.BatchClass != value)
                {
                    Settings.BatchClass = value;
                    // The order matters. DocumentClass = null empties FormTypes and clears
                    // FormType and the document mappings. FolderClass = null clears the folder
                    // mappings. Only then are the lists refilled, so no entry from the old batch
                    // class remains.
                    DocumentClass = null;
                    FormType = null;
                    FolderClass = null;
                    DocumentClasses.Clear();
                    // Document and folder classes are matched to the new batch class by Parent
                    // name with exact case.
                    DocumentClasses.AddRange(StaticExporters.ExporterKC.DocumentClassesCached.Where(p => p.Parent.Name.Equals(Settings.BatchClass.Name)));
                    FolderClasses.Clear();
                    FolderClasses.AddRange(StaticExporters.ExporterKC.FolderClassesCached.Where(p => p.Parent.Name.Equals(Settings.BatchClass.Name)));
                    if (value != null)
                    {
                        // Takes the exporter's priority for the new batch class, replacing any
                        // value set earlier through BatchPriority.
                        Settings.BatchPriority = StaticExporters.ExporterKC.GetPriority(value.Name);
                    }
                    OnPropertyChanged("BatchClass");
                    OnPropertyChanged("BatchPriority");

                    // FieldLinks is raised both before and after the batch mappings are repointed
                    // to the new class and its AvailableFields.
                    BatchFieldMappingsVM.OnPropertyChanged("FieldLinks");
                    if (Settings.BatchClass != null)
                    {
                        BatchFieldMappingsVM.BaseContentType = value;
                        BatchFieldMappingsVM.FieldCollectionKV = (value as CEContentType).AvailableFields;
                        BatchFieldMappingsVM.OnPropertyChanged("FieldLinks");
                    }
                    else
                    {
                        BatchFieldMappingsVM.FieldCollection.Clear();
                        BatchFieldMappingsVM.OnPropertyChanged("FieldLinks");
                    }
                }
            }
        }

        public string BatchNameFormat
        {
            get
            {
                return Settings.BatchNameFormat;
            }
            set
            {
                // Like the other plain settings below, this writes straight to the profile and
                // raises its own change event.
                Settings.BatchNameFormat = value;
                OnPropertyChanged("BatchNameFormat");
            }
        }

        public string BatchDescription
        {
            get
            {
                return Settings.BatchDescription;
            }
            set
            {
                Settings.BatchDescription = value;
                OnPropertyChanged("BatchDescription");
            }
        }

        /// <summary>
        /// Holds a value from the exporter after each batch class change, and the user can set it
        /// from BatchPriorities.
        /// </summary>
        public int BatchPriority
        {
            get
            {
                return Settings.BatchPriority;
            }
            set
            {
                Settings.BatchPriority = value;
                OnPropertyChanged("BatchPriority");
            }
        }

        public CEContentType DocumentClass
        {
            get
            {
                // When no document class is saved, the first listed class is shown. The setter
                // stores whichever class is chosen.
                if (Settings.DocumentClass != null && !string.IsNullOrEmpty(Settings.DocumentClass.Name))
                {
                    // When there is no exporter or cache, the saved document class takes the saved
                    // batch class as its Parent and is added to the list only once, so the
                    // selector can show it.
                    if (StaticExporters.ExporterKC == null || StaticExporters.ExporterKC.BatchClassesCached == null)
                    {
                        (Settings.DocumentClass as CEContentType).Parent = Settings.BatchClass;
                        if (!DocumentClasses.Contains(Settings.DocumentClass as CEContentType))
                            DocumentClasses.Add(Settings.DocumentClass as CEContentType);
                    }
                    return Settings.DocumentClass as CEContentType;
                }
                else
                {
                    if (DocumentClasses != null && DocumentClasses.Count > 0)
                    {
                        return DocumentClasses[0];
                    }
                }
                return null;
            }
            set
            {
                // Null clears the setting.
                if (value == null)
                {
                    Settings.DocumentClass = null;
                }
                else
                {
                    Settings.DocumentClass = value;
                }
                // A non-null class refills the form types from the cache by exact parent name and
                // selects the first one. This needs ExporterKC to be present.
                FormTypes.Clear();
                if (Settings.DocumentClass != null)
                {
                    FormTypes.AddRange(StaticExporters.ExporterKC.FormTypesCached.Where(p => p.Parent.Name.Equals(Settings.DocumentClass.Name)));
                    FormType = FormTypes[0];
                }
                else
                {
                    FormType = null;
                }
                OnPropertyChanged("DocumentClass");
                if (documentFieldMappingsVM != null)
                {
                    // The document mappings switch to the chosen class's AvailableFields. Clearing
                    // the class empties their FieldCollection instead.
                    if (Settings.DocumentClass != null)
                    {
                        documentFieldMappingsVM.BaseContentType = value;
                        documentFieldMappingsVM.FieldCollectionKV = (value as CEContentType).AvailableFields;
                        documentFieldMappingsVM.OnPropertyChanged("FieldLinks");
                    }
                    else
                    {
                        documentFieldMappingsVM.FieldCollection.Clear();
                        documentFieldMappingsVM.OnPropertyChanged("FieldLinks");
                    }
                }
            }
        }

        public CEContentType FolderClass
        {
            get
            {
                // Unlike DocumentClass, any non-null saved folder class is returned here, even one
                // with an empty name. Without one, the first listed folder class is returned.
                if (Settings.FolderClass != null)
                {
                    if (StaticExporters.ExporterKC == null || StaticExporters.ExporterKC.BatchClassesCached == null)
                    {
                        (Settings.FolderClass as CEContentType).Parent = Settings.BatchClass;
                        if (!FolderClasses.Contains(Settings.FolderClass as CEContentType))
                            FolderClasses.Add(Settings.FolderClass as CEContentType);
                    }
                    return Settings.FolderClass as CEContentType;
                }
                else
                {
                    if (FolderClasses != null && FolderClasses.Count > 0)
                    {
                        return FolderClasses[0];
                    }
                }
                return null;
            }
            set
            {
                // As in DocumentClass, only null clears the saved folder class.
                if (value == null)
                {
                    Settings.FolderClass = null;
                }
                else
                {
                    Settings.FolderClass = value;
                }
                OnPropertyChanged("FolderClass");
                // The folder mappings follow the saved folder class in the same way as the
                // document mappings follow DocumentClass.
                if (Settings.FolderClass != null)
                {
                    folderFieldMappingsVM.BaseContentType = value;
                    folderFieldMappingsVM.FieldCollectionKV = (value as CEContentType).AvailableFields;
                    FolderFieldMappingsVM.OnPropertyChanged("FieldLinks");
                }
                else
                {
                    folderFieldMappingsVM.FieldCollection.Clear();
                    folderFieldMappingsVM.OnPropertyChanged("FieldLinks");
                }
            }
        }

        public CEContentType FormType
        {
            get
            {
                if (Settings.FormType != null)
                {
                    // When there is no exporter or cache, the saved form type takes the saved
                    // document class as its Parent and is listed only once.
                    if (StaticExporters.ExporterKC == null || StaticExporters.ExporterKC.BatchClassesCached == null)
                    {
                        (Settings.FormType as CEContentType).Parent = Settings.DocumentClass;
                        if (!FormTypes.Contains(Settings.FormType as CEContentType))
                            FormTypes.Add(Settings.FormType as CEContentType);
                    }
                    return Settings.FormType as CEContentType;
                }
                else
                {
                    if (FormTypes != null && FormTypes.Count > 0)
                    {
                        return FormTypes[0];
                    }
                }
                return null;
            }
            set
            {
                // As in DocumentClass, only null clears the saved form type. DocumentClass is
                // raised again because its getter can depend on the current lists.
                if (value == null)
                {
                    Settings.FormType = null;
                }
                else
                {
                    Settings.FormType = value;
                }
                OnPropertyChanged("FormType");
                OnPropertyChanged("DocumentClass");
                // Form types have no mapping view model of their own, so the document mappings
                // refresh their FieldLinks instead.
                if (DocumentFieldMappingsVM != null)
                {
                    DocumentFieldMappingsVM.OnPropertyChanged("FieldLinks");
                }
            }
        }

        public bool EnableAutomaticSeparationAndFormId
        {
            get
            {
                return Settings.EnableAutomaticSeparationAndFormId;
            }
            set
            {
                Settings.EnableAutomaticSeparationAndFormId = value;
                OnPropertyChanged("EnableAutomaticSeparationAndFormId");
            }
        }
        /// <summary>
        /// The four lists are created once and never replaced, so bindings to them stay valid. The
        /// selection setters and LoadCollections refill them in place.
        /// </summary>
        public RadObservableCollection<CEContentType> BatchClasses
        {
            get
            {
                if (batchClasses == null)
                {
                    batchClasses = new RadObservableCollection<CEContentType>();
                }
                return batchClasses;
            }
        }

        public RadObservableCollection<CEContentType> FormTypes
        {
            get
            {
                if (this.formTypes == null)
                {
                    this.formTypes = new RadObservableCollection<CEContentType>();
                }
                return this.formTypes;
            }
        }

        public RadObservableCollection<CEContentType> DocumentClasses
        {
            get
            {
                if (this.documentClasses == null)
                {
                    this.documentClasses = new RadObservableCollection<CEContentType>();
                }
                return this.documentClasses;
            }
        }

        public RadObservableCollection<CEContentType> FolderClasses
        {
            get
            {
                if (folderClasses == null)
                {
                    folderClasses = new RadObservableCollection<CEContentType>();
                }
                return folderClasses;
            }
        }

        /// <summary>
        /// Builds a new list of 1 through 10 on every read. These are the priority values listed
        /// for BatchPriority.
        /// </summary>
        public List<int> BatchPriorities
        {
            get
            {
                List<int> list = new List<int>();
                for (int i = 1; i <= 10; i++)
                {
                    list.Add(i);
                }
                return list;
            }
        }

        public int ResponseTimeout
        {
            get
            {
                return Settings.ResponseTimeout;
            }
            set
            {
                Settings.ResponseTimeout = value;
                OnPropertyChanged("ResponseTimeout");
            }
        }

        /// <summary>
        /// Gives null when SelectedProfile is not ExportSettings. Members here dereference it
        /// without a null check.
        /// </summary>
        public ExportSettings Settings
        {
            get
            {
                return SelectedProfile as ExportSettings;
            }
        }

        public override void ComposeContextMenu()
        {
            ComposeContextMenuFields(false, false, false, false);
        }

        /// <summary>
        /// Uses the same guard as the constructor: the lists are reloaded only when the batch class
        /// cache exists, and nothing happens otherwise.
        /// </summary>
        protected override void UpdateSubElements()
        {
            if (StaticExporters.ExporterKC != null && StaticExporters.ExporterKC.BatchClassesCached != null)
            {
                LoadCollections();
            }
        }
    }
}
