/*
 * Backs a rules-flow designer item in a tree, keeping an account and a graph source built from
 * that account's rules flow. Four add methods create activity containers with unique names, place
 * them on the graph and announce them through the static MessageHandler, whose rules-flow events
 * are routed back into this instance's alert properties. EditActivity opens a settings dialog for
 * an existing node, building a profile selector that matches the node's activity type. Plain
 * messages hide themselves after a timer runs out, while errors stay visible until a later message
 * replaces them. Dispose must run to detach the static event handlers and stop the timer.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class RulesflowViewModel : TreeViewItemViewModel
    {
        protected CancellationTokenSource cts = null;
        /// <summary>
        /// Drives the automatic hiding of plain alert messages; only HandleMessage starts it, and
        /// HandleError and the tick handler stop it.
        /// </summary>
        private DispatcherTimer dispatcherTimerAlert;
        private BaseAccountSettings account;
        private bool isBusy;
        private string busyContent;
        /// <summary>
        /// HandleMessage and HandleError each set one of these two flags to Visible and the other
        /// to Hidden, so the view shows at most one alert at a time.
        /// </summary>
        private Visibility alertMessageVisibility = Visibility.Hidden;
        private Visibility alertErrorVisibility = Visibility.Hidden;

        public RulesflowViewModel(BaseAccountSettings account, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            this.Icon = "/SolveRia;component/Images/a.combo.png";
            Account = account;
            this.Name = Resources.RulesFlow_Title;

            // The static events keep this instance reachable until Dispose removes the handlers.
            MessageHandler.SendRulesFlowMessage += HandleMessage;
            MessageHandler.SendRulesFlowError += HandleError;

            dispatcherTimerAlert = new DispatcherTimer();
            dispatcherTimerAlert.Tick += DispatcherTimerAlert_Tick;
            // Eight seconds: a message posted through SendRulesFlowMessage stays visible this long
            // unless another message restarts the countdown.
            dispatcherTimerAlert.Interval = new TimeSpan(0, 0, 8);
        }

        /// <summary>
        /// Assigning a non-null account rebuilds GraphSource from its rules flow, while assigning
        /// null keeps the previous graph. The as-cast passes null to the graph source when the
        /// rules flow is not a Rulesflow.
        /// </summary>
        public BaseAccountSettings Account
        {
            get { return account; }
            set
            {
                account = value;
                if (account != null)
                    GraphSource = new RulesflowGraphSource(account.Rulesflow as Rulesflow);
            }
        }

        /// <summary>
        /// Stays null until a non-null account is assigned; the add and refresh commands call it
        /// directly.
        /// </summary>
        public RulesflowGraphSource GraphSource { get; private set; }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so repeated assignments of
        /// the same value cause no rebinding.
        /// </summary>
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    this.OnPropertyChanged("IsBusy");
                }
            }
        }

        public string BusyContent
        {
            get { return this.busyContent; }
            set
            {
                if (this.busyContent != value)
                {
                    this.busyContent = value;
                    this.OnPropertyChanged("BusyContent");
                }
            }
        }

        private DelegateCommand addRuleCommand;
        /// <summary>
        /// Created lazily on first read and then reused; its CanExecute delegate always returns
        /// true, so the bound control is never disabled. The other add commands and the refresh
        /// command below follow the same pattern.
        /// </summary>
        public DelegateCommand AddRuleCommand
        {
            get
            {
                if (addRuleCommand == null)
                {
                    this.addRuleCommand = new DelegateCommand((object p) => { AddRuleCondition(); },
                        (object p) => { return true; });
                }

                return this.addRuleCommand;
            }
        }

        private DelegateCommand addWorkflowCommand;
        public DelegateCommand AddWorkflowCommand
        {
            get
            {
                if (addWorkflowCommand == null)
                {
                    this.addWorkflowCommand = new DelegateCommand((object p) => { AddWorkflow(); },
                        (object p) => { return true; });
                }
                return this.addWorkflowCommand;
            }
        }

        private DelegateCommand addCompletionProcessedCommand;
        public DelegateCommand AddCompletionProcessedCommand
        {
            get
            {
                if (addCompletionProcessedCommand == null)
                {
                    this.addCompletionProcessedCommand = new DelegateCommand((object p) => { AddCompletionProcessed(); },
                        (object p) => { return true; });
                }
                return this.addCompletionProcessedCommand;
            }
        }

        private DelegateCommand addIgnoreCommand;
        public DelegateCommand AddIgnoreCommand
        {
            get
            {
                if (addIgnoreCommand == null)
                {
                    this.addIgnoreCommand = new DelegateCommand((object p) => { AddIgnore(); },
                        (object p) => { return true; });
                }

                return this.addIgnoreCommand;
            }
        }

        private DelegateCommand refreshWorkflowCommand;
        public DelegateCommand RefreshWorkflowCommand
        {
            get
            {
                if (refreshWorkflowCommand == null)
                {
                    // Reloads the graph from its current source, as opposed to the add commands,
                    // which insert a single node.
                    this.refreshWorkflowCommand = new DelegateCommand((object p) => { this.GraphSource.Refresh(); },
                        (object p) => { return true; });
                }

                return this.refreshWorkflowCommand;
            }
        }

        /// <summary>
        /// Adds a workflow node with OK and NOK end points and uses the first workflow profile as
        /// its settings.
        /// </summary>
        private void AddWorkflow()
        {
            var container = new CEImport.Settings.ActivityContainer() { Name = "New Workflow", ActivityType = ActivityTypes.Workflow };

            int addition = 1;
            string originalName = container.Name;
            // Name matching ignores case. If "New Workflow" and "new workflow_1" already exist,
            // the loop goes to "New Workflow_1" and then settles on "New Workflow_2", because the
            // counter advances after each try.
            while (Account.Rulesflow.Activities.Any(p => p.Name.Equals(container.Name, StringComparison.OrdinalIgnoreCase)))
            {
                container.Name = originalName + "_" + addition++;
            }

            // First() throws InvalidOperationException if no workflow profile exists, so at least
            // one must be loaded before this command runs.
            container.ActivitySettingsId = ProfilesCollection.WorkflowProfiles.First().Id;
            // Every new node from the four add methods starts at the same design position (20,
            // 70), so repeated additions stack on top of each other until they are moved.
            container.DesignPositionX = 20;
            container.DesignPositionY = 70;
            this.GraphSource.AddNode(new RuleProcessNode(container, Account.Rulesflow as Rulesflow));

            // In this method the end points are attached after the node has been added to the
            // graph; AddRuleCondition attaches its Y and N end points before creating the node.
            container.EndPoints.Add(new WorkflowEndPoint() { Description = "OK" });
            container.EndPoints.Add(new WorkflowEndPoint() { Description = "NOK" });

            // This goes through the rules-flow channel, which HandleMessage receives, so the
            // confirmation appears as a timed alert in this view.
            MessageHandler.SendRulesFlowMessage("Added new process node: " + container.Name);
        }

        private void AddRuleCondition()
        {
            var container = new CEImport.Settings.ActivityContainer() { Name = "New Rule", ActivityType = ActivityTypes.RuleCondition };

            int addition = 1;
            string originalName = container.Name;
            while (Account.Rulesflow.Activities.Any(p => p.Name.Equals(container.Name, StringComparison.OrdinalIgnoreCase)))
            {
                container.Name = originalName + "_" + addition++;
            }

            // Rule conditions take the first rule profile, and First() throws if that collection
            // is empty.
            container.ActivitySettingsId = ProfilesCollection.RuleProfiles.First().Id;
            container.EndPoints.Add(new WorkflowEndPoint() { Description = "Y" });
            container.EndPoints.Add(new WorkflowEndPoint() { Description = "N" });
            container.DesignPositionX = 20;
            container.DesignPositionY = 70;

            this.GraphSource.AddNode(new RuleConditionNode(container, Account.Rulesflow as Rulesflow));
            MessageHandler.SendRulesFlowMessage("Added new condition node: " + container.Name);
        }

        private void AddCompletionProcessed()
        {
            var container = new CEImport.Settings.ActivityContainer() { Name = "CompletionProcessed", ActivityType = ActivityTypes.CompletionProcessed };

            int addition = 1;
            string originalName = container.Name;
            while (Account.Rulesflow.Activities.Any(p => p.Name.Equals(container.Name, StringComparison.OrdinalIgnoreCase)))
            {
                container.Name = originalName + "_" + addition++;
            }

            // Indexing element zero needs at least one completion profile to be present.
            container.ActivitySettingsId = ProfilesCollection.CompletionProcessedSettingsProfiles[0].Id;
            container.DesignPositionX = 20;
            container.DesignPositionY = 70;
            this.GraphSource.AddNode(new RuleCompletionNode(container, Account.Rulesflow as Rulesflow));
            MessageHandler.SendRulesFlowMessage("Added new completion node: " + container.Name);
        }

        private void AddIgnore()
        {
            var container = new CEImport.Settings.ActivityContainer() { Name = "Ignore", ActivityType = ActivityTypes.Ignore };

            int addition = 1;
            string originalName = container.Name;
            while (Account.Rulesflow.Activities.Any(p => p.Name.Equals(container.Name, StringComparison.OrdinalIgnoreCase)))
            {
                container.Name = originalName + "_" + addition++;
            }

            // Unlike the other add methods, no ActivitySettingsId is assigned here, so the
            // container keeps whatever default it starts with.
            container.DesignPositionX = 20;
            container.DesignPositionY = 70;
            this.GraphSource.AddNode(new RuleIgnoreNode(container, Account.Rulesflow as Rulesflow));
            MessageHandler.SendRulesFlowMessage("Add new ignore node: " + container.Name);
        }

        /// <summary>
        /// Mirrors a progress message into BusyContent and routes it to the general error or
        /// message channel by its type, not to the rules-flow alert channel.
        /// </summary>
        protected void SendMessage(ProgressMessage message)
        {
            this.BusyContent = message.Text;
            if (message.Type == ProgressTypes.Error)
            {
                MessageHandler.SendError(message.Text);
            }
            else
            {
                MessageHandler.SendMessage(message.Text);
            }
        }

        /// <summary>
        /// Opens the settings dialog for a node, or brings forward the one that is already open for
        /// it.
        /// </summary>
        public void EditActivity(CEImport.Settings.ActivityContainer container, RuleNodeBase node)
        {
            // A node whose settings id equals a default Guid, or whose type is Undefined, cannot
            // be edited. The error goes through SendRulesFlowError, so it stays on screen as a
            // persistent alert.
            if (container.ActivitySettingsId == new Guid() || container.ActivityType == ActivityTypes.Undefined)
            {
                MessageHandler.SendRulesFlowError("The '" + container.Name + "' node has no settings");
                return;
            }

            var profile = ObjectCopier.Clone(container.ActivitySettings);
            List<object> list = new List<object>();
            list.Add(profile);
            list.Add(null);
            // Throws for any activity type that GenerateProfileSelectViewModel has no case for.
            BaseProfileSelectViewModel selectVm = GenerateProfileSelectViewModel(container);
            ActivityContainerSettingsDialogViewModel vm = new ActivityContainerSettingsDialogViewModel(container, selectVm, node);
            // The edit command runs before the dialog is shown, so the dialog opens directly in
            // profile-editing mode.
            vm.SettingsVm.EditProfileCommand.Execute(null);

            // A window whose title equals the dialog name counts as already open, so repeated edit
            // requests reuse it instead of stacking copies.
            Window window = System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));
            if (window == null)
            {
                ActivityContainerSettingsDialog dialog = new ActivityContainerSettingsDialog();
                dialog.PreviewClosed += Dialog_PreviewClosed;
                dialog.DataContext = vm;
                // The owner is the first window in the application's window list, which centres
                // the dialog over it.
                dialog.Owner = System.Windows.Application.Current.Windows[0];
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Workflow settings open maximized and modal, so this call blocks until that
                // dialog closes.
                if (container.ActivitySettings is Workflow)
                {
                    dialog.WindowState = WindowState.Maximized;
                    dialog.ShowDialog();
                }
                else
                {
                    // Other activity types open without blocking, and the window is resized after
                    // Show because ActualHeight is only measured once it is displayed. Width is
                    // min(80% of screen width, 800), for example 800 on a 1920-pixel screen and
                    // 720 on a 900-pixel one.
                    dialog.Show();
                    dialog.Width = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
                    // Height is capped at 80% of the primary screen height, for example 864 on a
                    // 1080-pixel screen.
                    if (dialog.ActualHeight > SystemParameters.PrimaryScreenHeight * 0.8)
                        dialog.Height = SystemParameters.PrimaryScreenHeight * 0.8;

                    // Keeps the top edge at least 30 pixels down from the screen's top.
                    if (dialog.Top < 30)
                        dialog.Top = 30;
                }
            }
            else
            {
                window.Activate();
            }
        }

        /// <summary>
        /// When the dialog closes, the edited node redraws to show its new settings, the handler
        /// detaches itself, and the first application window is activated again.
        /// </summary>
        private void Dialog_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {
            ActivityContainerSettingsDialog dialog = sender as ActivityContainerSettingsDialog;
            ActivityContainerSettingsDialogViewModel vm = dialog.DataContext as ActivityContainerSettingsDialogViewModel;
            (vm?.Node as RuleNodeBase)?.RefreshView();

            dialog.PreviewClosed -= Dialog_PreviewClosed;
            System.Windows.Application.Current.Windows[0].Activate();
        }

        /// <summary>
        /// Maps four activity types to their profile list, editor view-model type, title and icon;
        /// any other type throws.
        /// </summary>
        private BaseProfileSelectViewModel GenerateProfileSelectViewModel(CEImport.Settings.ActivityContainer container)
        {
            BaseProfileSelectViewModel selectVm = null;
            switch (container.ActivityType)
            {
                case ActivityTypes.RuleCondition:
                    selectVm = new BaseProfileSelectViewModel("Rule Condition", container, ProfilesCollection.RuleProfiles, typeof(RuleSettingsViewModel), Account, this);
                    selectVm.Icon = "/SolveRia;component/Images/a.import.png";
                    break;
                case ActivityTypes.Workflow:
                    selectVm = new BaseProfileSelectViewModel("Workflow", container, ProfilesCollection.WorkflowProfiles, typeof(WorkflowViewModel), Account, this);
                    selectVm.Icon = "/SolveRia;component/Images/a.archive.png";
                    break;
                case ActivityTypes.CompletionProcessed:
                    selectVm = new BaseProfileSelectViewModel("Completion", container, ProfilesCollection.CompletionProcessedSettingsProfiles, typeof(CompletionViewModel), Account, this);
                    selectVm.Icon = "/SolveRia;component/Images/a.completion.png";
                    break;
                // CompletionError shares CompletionViewModel with CompletionProcessed but draws
                // from its own profile list.
                case ActivityTypes.CompletionError:
                    selectVm = new BaseProfileSelectViewModel("CompletionError", container, ProfilesCollection.CompletionErrorSettingsProfiles, typeof(CompletionViewModel), Account, this);
                    selectVm.Icon = "/SolveRia;component/Images/a.completion.png";
                    break;
                default:
                    throw new Exception("Unhandled container activity type: " + container.ActivityType.ToString());
            }

            return selectVm;
        }


        #region Alert Messages
        public Visibility AlertMessageVisibility
        {
            get { return alertMessageVisibility; }
            // Unlike IsBusy, these alert setters raise PropertyChanged on every assignment, even
            // when the value is unchanged.
            set { alertMessageVisibility = value; this.OnPropertyChanged("AlertMessageVisibility"); }
        }

        public Visibility AlertErrorVisibility
        {
            get { return alertErrorVisibility; }
            set { alertErrorVisibility = value; this.OnPropertyChanged("AlertErrorVisibility"); }
        }

        private string alertText;
        public string AlertText
        {
            get { return alertText; }
            set
            {
                alertText = value;
                this.OnPropertyChanged("AlertText");
            }
        }

        /// <summary>
        /// Stopping the timer means nothing hides the error on its own; it stays until
        /// HandleMessage switches the alert back to a message.
        /// </summary>
        private void HandleError(string msg)
        {
            AlertText = msg;
            AlertErrorVisibility = Visibility.Visible;
            AlertMessageVisibility = Visibility.Hidden;
            dispatcherTimerAlert.Stop();
        }

        private void HandleMessage(string msg)
        {
            // Stopping before starting restarts the countdown, so each new message gets the full
            // eight seconds, even if an earlier one was still showing.
            dispatcherTimerAlert.Stop();
            AlertText = msg;
            AlertErrorVisibility = Visibility.Hidden;
            AlertMessageVisibility = Visibility.Visible;
            dispatcherTimerAlert.Start();
        }

        private void DispatcherTimerAlert_Tick(object sender, EventArgs e)
        {
            // Stopping here makes the timer fire once per message instead of repeating every eight
            // seconds.
            dispatcherTimerAlert.Stop();
            AlertMessageVisibility = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// Cleanup runs only when disposing is true. The handlers removed here are the two static
        /// subscriptions made in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);

                MessageHandler.SendRulesFlowMessage -= HandleMessage;
                MessageHandler.SendRulesFlowError -= HandleError;
                // Stopping the timer keeps a pending tick from changing alert visibility on a
                // disposed instance.
                dispatcherTimerAlert.Stop();
            }
        }
    }
}
