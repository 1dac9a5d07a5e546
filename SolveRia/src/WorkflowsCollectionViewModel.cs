/*
 * Holds the root of the workflows tree: a shared instance whose TreeViewItems are two
 * WorkflowsViewModel groups, Rules then Workflow, built from Settings. Assigning Settings clears
 * the groups and announces TreeViewItems, so the next read rebuilds them from the new settings.
 */
using CECommonUI;
using System.Linq;
using Telerik.Windows.Data;
using CEImport.Settings;
using CECommon.Interfaces;

namespace SolveRia
{
    public class WorkflowsCollectionViewModel : TreeViewItemViewModel
    {
        #region Constructors
        public WorkflowsCollectionViewModel()
        {
            Name = "Workflows";
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Created when the type is first used; the constructor stays public, so other instances
        /// are still possible.
        /// </summary>
        public static WorkflowsCollectionViewModel Instance { get; } = new WorkflowsCollectionViewModel();
        #endregion


        #region Model

        CEImport.Settings.CEBaseSettings settings;
        public CEImport.Settings.CEBaseSettings Settings
        {
            get { return settings;  }
            set
            {
                settings = value;

                // The null-conditional covers the case where TreeViewItems has never been read
                // yet.
                treeViewItems?.Clear();

                OnPropertyChanged("TreeViewItems");
            }
        }

        Telerik.Windows.Data.RadObservableCollection<WorkflowsViewModel> treeViewItems;


        public Telerik.Windows.Data.RadObservableCollection<WorkflowsViewModel> TreeViewItems
        {
            get
            {
                if (treeViewItems == null)
                {
                    treeViewItems = new Telerik.Windows.Data.RadObservableCollection<WorkflowsViewModel>();
                }
                // Groups are rebuilt only when the list is empty and Settings is set; with
                // Settings null the list stays empty. Suspending notifications lets the clear and
                // both adds reach the bound tree as one update.
                if (!treeViewItems.Any() && Settings!=null)
                {
                    treeViewItems.SuspendNotifications();
                    treeViewItems.Clear();
                    treeViewItems.Add(new WorkflowsViewModel(Settings, WorkflowsViewModel.ItemGroups.Rules));
                    treeViewItems.Add(new WorkflowsViewModel(Settings, WorkflowsViewModel.ItemGroups.Workflow));
                    treeViewItems.ResumeNotifications();
                }
                return treeViewItems;
            }
        }

        /// <summary>
        /// Plain auto-property; changes raise no PropertyChanged.
        /// </summary>
        public TreeViewItemViewModel SelectedItem { get; set; }


        #endregion
    }
}
