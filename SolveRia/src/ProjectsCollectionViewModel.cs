/*
 * Singleton root of the projects tree, following the same pattern as the profiles root but with a
 * single child node for the Project group. Setting Settings empties the cached child and raises a
 * change. The TreeViewItems getter rebuilds the child while the collection is empty and Settings
 * is not null. SelectedItem is a plain property with no change notification.
 */
using System.Linq;
using CEActRouting.Settings;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Master view model.
    /// </summary>
    public class ProjectsCollectionViewModel : TreeViewItemViewModel
    {
        private CEBaseSettings settings;
        /// <summary>
        /// Created on first read of TreeViewItems and rebuilt whenever it is empty.
        /// </summary>
        private RadObservableCollection<ProjectsViewModel> treeViewItems;

        public CEBaseSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
                // Emptying the collection is what makes the getter rebuild it from the new
                // settings.
                treeViewItems?.Clear();
                OnPropertyChanged(nameof(TreeViewItems));
            }
        }

        /// <summary>
        /// All child objects in the tree view.
        /// </summary>
        public RadObservableCollection<ProjectsViewModel> TreeViewItems
        {
            get
            {
                if (treeViewItems == null)
                {
                    treeViewItems = new RadObservableCollection<ProjectsViewModel>();
                }

                if (!treeViewItems.Any())
                {
                    // Notifications are suspended only inside this check, so with Settings null
                    // the collection is left untouched and stays empty.
                    if (Settings != null)
                    {
                        treeViewItems.SuspendNotifications();
                        treeViewItems.Clear();

                        // add all profiles considering QueueType <-> ProfileType
                        treeViewItems.Add(new ProjectsViewModel(settings, ProjectsViewModel.ItemGroups.Project));
                        treeViewItems.ResumeNotifications();
                    }
                }
                return treeViewItems;
            }
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        public static ProjectsCollectionViewModel Instance { get; } = new ProjectsCollectionViewModel();

        /// <summary>
        /// Settable from outside; raises no PropertyChanged.
        /// </summary>
        public TreeViewItemViewModel SelectedItem { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectsCollectionViewModel"/> class.
        /// </summary>
        public ProjectsCollectionViewModel()
        {
            // Label of the root node.
            Name = "Projects";
        }
    }
}
