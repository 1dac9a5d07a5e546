/*
 * Runs a trial import for one account's settings on a background task and turns the connector's
 * progress reports into a timestamped log, item and user lists, and a captured mail folder list
 * that a view can bind to. TestConnection picks a connector by account type and hands it a
 * Progress<object> whose callback is UpdateWindow, so every report passes through one dispatcher
 * that routes it by runtime type. The grid columns are fixed at construction from the same account
 * type. cts is replaced each time a test or test mail starts, and CloseTest cancels whichever
 * source is current. After a mail or PST test, the first folder list reported is handed to the
 * parent view model.
 */
using CECommon.Structures;
using CECommonUI;
using CEImport;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class AccountConnectionTestViewModel : ViewModelBase
    {
        /// <summary>
        /// Connector of the most recent TestConnection, kept in a field so the catch blocks here
        /// and in SendTestMail can disconnect it.
        /// </summary>
        protected CEImport.BaseConnectors.BaseConnector conn;
        /// <summary>
        /// Owning view model; TestConnection casts it to the PST or mail account view model to push
        /// folders back, and skips that step for any other type.
        /// </summary>
        protected object Parent { get; set; }
        /// <summary>
        /// Column definitions pairing a resource caption with a property path such as
        /// MatchedContainer.Name; filled once in the constructor.
        /// </summary>
        public List<GridHeader> GridHeaders { get; }
        /// <summary>
        /// UpdateWindow appends by reassigning the whole string, so each new line raises one change
        /// notification for ProcessLog.
        /// </summary>
        public String ProcessLog
        {
            get
            {
                return processLog;
            }
            set
            {
                processLog = value;
                OnPropertyChanged("ProcessLog");
            }
        }
        public string WorkingFolder { get; set; }
        /// <summary>
        /// Each test or test mail start replaces this source, so CloseTest only reaches the latest
        /// one.
        /// </summary>
        public CancellationTokenSource cts;
        private string processLog;
        private ObservableCollection<ImportInfo> itemsList;
        /// <summary>
        /// Created on first read, so bindings and UpdateWindow always get a collection to add to.
        /// </summary>
        public ObservableCollection<ImportInfo> ItemsList
        {
            get
            {
                if (itemsList == null)
                {
                    itemsList = new ObservableCollection<ImportInfo>();
                }
                return itemsList;
            }
        }
        private ObservableCollection<MailAccountUser> usersList;
        public ObservableCollection<MailAccountUser> UsersList
        {
            get
            {
                if (usersList == null)
                {
                    usersList = new ObservableCollection<MailAccountUser>();
                }
                return usersList;
            }
        }
        /// <summary>
        /// UpdateWindow assigns this only while it is null, so the first reported folder list wins
        /// and later reports are ignored, including those of a second test on this instance, unless
        /// something else clears it.
        /// </summary>
        protected internal List<MailFolder> FirstMailFolders { get; set; }
        /// <summary>
        /// Mail and MailPST differ only in the first column, bound to User or PstFileNameFull; File
        /// gets its own date and name columns; every handled type then gets the rules and matched
        /// container columns. An unhandled type throws before those two are added.
        /// </summary>
        public AccountConnectionTestViewModel(object parent, string workingFolder, CEImport.Settings.AccountTypes accountType)
        {
            Parent = parent;
            WorkingFolder = workingFolder;

            GridHeaders = new List<GridHeader>();
            switch (accountType)
            {
                case AccountTypes.Mail:
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text6, "User"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text7, "ParentMailFolder"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text1, "DateReceived"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text2, "From"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text3, "To"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text4, "Subject"));
                    break;
                case AccountTypes.MailPST:
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text6, "PstFileNameFull"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text7, "ParentMailFolder"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text1, "DateReceived"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text2, "From"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text3, "To"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text4, "Subject"));
                    break;
                case AccountTypes.File:
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridFile_Text1, "DateReceived"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridFile_Text2, "DateCreated"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridFile_Text3, "FileName"));
                    GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridFile_Text4, "FolderName"));
                    break;
                default:
                    throw new Exception("Unhandled account type: " + accountType);
            }
            GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text5, "RulesString"));
            GridHeaders.Add(new GridHeader(global::SolveRia.Properties.Resources.AccountConnectionTestView_GridMail_Text8, "MatchedContainer.Name"));
        }

        /// <summary>
        /// As async void it returns to the caller at the first await, and its failures are caught
        /// below and written to the log rather than thrown. includeRuleMatching is passed to every
        /// Import call; includeAllUsers only matters for Mail accounts.
        /// </summary>
        protected internal async void TestConnection(BaseAccountSettings baseAccount, bool includeRuleMatching, bool includeAllUsers)
        {
            // Without an existing working folder the test stops with a popup before any
            // cancellation source or connector is created.
            if (string.IsNullOrEmpty(WorkingFolder) || !Directory.Exists(WorkingFolder))
            {
                MessageHandler.SendPopupError(global::SolveRia.Properties.Resources.Message_WorkingFolderInformation_Title, global::SolveRia.Properties.Resources.Message_Error_WorkingFolderNotSet);
                return;
            }
            BaseAccountSettings account = baseAccount;
            // A fresh source per test; its token goes to the connector and CloseTest cancels it.
            cts = new CancellationTokenSource();
            CEClassBuilder.Importer importer = new CEClassBuilder.Importer(null, true);
            // Progress<T> captures the synchronization context current at construction, so
            // UpdateWindow runs there rather than on the Task.Run thread while it changes the
            // bound collections and log.
            Progress<object> progress = new Progress<object>(data =>
            {
                UpdateWindow(data);
            });
            try
            {
                // The engine is unloaded before the import starts and again inside the background
                // task once the imports finish.
                CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                switch (account.AccountType)
                {
                    case AccountTypes.File:
                        conn = new CEImport.BaseConnectors.FileSystemConnector(importer, true, progress, cts.Token);
                        await Task.Run(() =>
                        {
                            // Import receives the result of ObjectCopier.Clone(account) rather
                            // than account itself, plus a new empty ImportedObject list.
                            conn.Import(CECommon.ObjectCopier.Clone(account), includeRuleMatching, WorkingFolder, new List<CECommon.Structures.ImportedObject>());
                            CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                        });
                        break;
                    case AccountTypes.MailPST:
                        // PST files are listed from account.HostName on the calling thread; an
                        // empty list means no Import call at all, and the test still ends as
                        // finished.
                        List<CEFileInfo> tempFiles = importer.ListPstFiles(account, account.HostName);
                        conn = new CEImport.BaseConnectors.PstConnector(importer, true, progress, cts.Token);
                        // Once this await completes, FirstMailFolders, or null if no folder list
                        // arrived, is passed to the parent when it is a PST account view model.
                        await Task.Run(() =>
                        {
                            // Files are imported one after another in list order, each with user
                            // index 0 and the file's FullName.
                            for (int i = 0; i < tempFiles.Count; i++)
                            {
                                ((CEImport.BaseConnectors.PstConnector)conn).Import(CECommon.ObjectCopier.Clone(account), 0, includeRuleMatching, WorkingFolder, new List<CECommon.Structures.ImportedObject>(), tempFiles[i].FullName);
                            }
                            CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                        });
                        (Parent as AccountTypePstViewModel)?.UpdateMailFolders(FirstMailFolders);
                        break;
                    case AccountTypes.Mail:
                        // The factory chooses the mail connector from the account settings; Import
                        // is then called through a BaseMailConnector cast.
                        conn = CEImport.BaseConnectors.MailConnectorFactory.Create(account, importer, true, progress, cts.Token);
                        // Once this await completes, FirstMailFolders is passed to the parent when
                        // it is a mail account view model.
                        await Task.Run(() =>
                        {
                            // Disabled users are skipped. Without includeAllUsers the loop stops
                            // after the first enabled user: with users [disabled, enabled,
                            // enabled] only index 1 is imported, while with includeAllUsers
                            // indices 1 and 2 are.
                            for (int i = 0; i < account.MailAccountUsers.Count; i++)
                            {
                                if (account.MailAccountUsers[i].Enabled)
                                {
                                    ((CEImport.BaseConnectors.BaseMailConnector)conn).Import(CECommon.ObjectCopier.Clone(account), i, includeRuleMatching, WorkingFolder, new List<CECommon.Structures.ImportedObject>());
                                    if (!includeAllUsers) break;
                                }
                            }
                            CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                        });
                        (Parent as AccountTypeMailViewModel)?.UpdateMailFolders(FirstMailFolders);
                        break;
                    default:
                        throw new Exception("Unhandled account type: " + account.AccountType);
                }
                // Reached only when no exception escaped the switch.
                UpdateWindow("Connection test finished!");
            }
            catch (OperationCanceledException)
            {
                // Cancellation surfacing from the connector lands here, so the log notes a cancel
                // instead of an error.
                conn?.Disconnect();
                UpdateWindow("Connection test cancelled!");
            }
            catch (Exception ex)
            {
                // Any other failure, including the unhandled account type thrown above, is logged
                // with its message.
                UpdateWindow("Error: " + ex.Message);
                conn?.Disconnect();
            }
        }

        /// <summary>
        /// Sends one test message with the given outgoing settings to the given address on a
        /// background task, reporting through UpdateWindow and cancellable through CloseTest.
        /// Unlike TestConnection, a cancellation here writes nothing to the log.
        /// </summary>
        protected internal async void SendTestMail(CEActMailNotification.Settings.OutgoingMailSettings OutgoingMailSettings, string OutgoingMailTestTo)
        {
            try
            {
                cts = new CancellationTokenSource();
                CEClassBuilder.Importer importer = new CEClassBuilder.Importer(null, true);

                Progress<object> progress = new Progress<object>(data =>
                {
                    UpdateWindow(data);
                });

                await Task.Run(() =>
                {
                    importer.SendTestMail(OutgoingMailSettings, OutgoingMailTestTo, cts.Token, progress);
                });
            }
            catch (OperationCanceledException)
            {
                conn?.Disconnect();
            }
            catch (Exception ex)
            {
                UpdateWindow("Error: " + ex.Message);
                conn?.Disconnect();
            }
        }

        /// <summary>
        /// Dispatches one progress report by runtime type. A ProgressMessage of a text type is
        /// logged; one of List type carries an ImportInfo, MailAccountUser or folder list in
        /// Object; other ProgressMessage types are dropped. The same four kinds of payload are also
        /// accepted bare, without a ProgressMessage wrapper.
        /// </summary>
        private void UpdateWindow(object message)
        {
            if (message as ProgressMessage != null)
            {
                ProgressMessage msg = message as ProgressMessage;
                switch (msg.Type)
                {
                    case ProgressTypes.Basic:
                    case ProgressTypes.Detailed:
                    case ProgressTypes.FailedFile:
                        // Each log line is stamped with 24-hour local time, for example "14:05:09
                        // : text", then appended to ProcessLog and forwarded to MessageHandler.
                        ProcessLog += DateTime.Now.ToString("HH:mm:ss") + " : " + msg.Text + Environment.NewLine;
                        MessageHandler.SendMessage(DateTime.Now.ToString("HH:mm:ss") + " : " + msg.Text);
                        break;
                    case ProgressTypes.List:
                        if (msg.Object as ImportInfo != null)
                        {
                            ItemsList.Add(msg.Object as ImportInfo);
                            // Raised in addition to the collection's own change events.
                            OnPropertyChanged("ItemsList");
                        }
                        if (msg.Object as MailAccountUser != null)
                        {
                            UsersList.Add(msg.Object as MailAccountUser);
                            OnPropertyChanged("UsersList");
                        }
                        // A later folder list is ignored while FirstMailFolders is already set.
                        if (msg.Object as List<MailFolder> != null && this.FirstMailFolders == null)
                        {
                            this.FirstMailFolders = msg.Object as List<MailFolder>;
                        }
                        break;
                }
            }
            // Bare payloads follow the same rules as the List case above.
            if (message as ImportInfo != null)
            {
                ItemsList.Add(message as ImportInfo);
                OnPropertyChanged("ItemsList");
            }
            if (message as MailAccountUser != null)
            {
                UsersList.Add(message as MailAccountUser);
                OnPropertyChanged("UsersList");
            }
            // Plain strings, such as the finished, cancelled and error lines from TestConnection,
            // are logged the same way as text ProgressMessages.
            if (message as string != null)
            {
                ProcessLog += DateTime.Now.ToString("HH:mm:ss") + " : " + message + Environment.NewLine;
                MessageHandler.SendMessage(DateTime.Now.ToString("HH:mm:ss") + " : " + message);
            }
            if (message as List<MailFolder> != null && this.FirstMailFolders == null)
            {
                this.FirstMailFolders = (message as List<MailFolder>);
            }
        }

        /// <summary>
        /// Before any test has started cts is null and this does nothing. Work stops only where the
        /// connector or importer checks the token.
        /// </summary>
        internal void CloseTest()
        {
            if (cts != null)
                cts.Cancel();
        }
    }
}
