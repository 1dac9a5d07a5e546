/*
 * Singleton root of the profiles tree, built with one child node for each profile group from the
 * current settings. Setting Settings empties the cached children and raises a change for
 * TreeViewItems. The TreeViewItems getter then rebuilds the children whenever the collection is
 * empty, so an empty collection is what signals a rebuild. Notifications are suspended during the
 * rebuild so bound views refresh once instead of once for each added group.
 */
using System.Linq;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Master profiles view model.
    /// </summary>
    public sealed class ProfilesCollectionViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Source passed to every group node; replacing it through Settings discards the built
        /// nodes.
        /// </summary>
        private CEBaseSettings settings;
        /// <summary>
        /// Created on first read of TreeViewItems and reused after that.
        /// </summary>
        private RadObservableCollection<BaseProfilesViewModel> treeViewItems;

        /// <summary>
        /// Root settings from which each profile group node is built.
        /// </summary>
        public CEBaseSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
                // Null-conditional because nothing exists before the first read of TreeViewItems.
                treeViewItems?.Clear();
                // Makes bound views read TreeViewItems again, which rebuilds it from the new
                // settings.
                OnPropertyChanged(nameof(TreeViewItems));
            }
        }

        /// <summary>
        /// All child objects in the tree view.
        /// </summary>
        public RadObservableCollection<BaseProfilesViewModel> TreeViewItems
        {
            get
            {
                // Lazy creation, so the getter never returns null.
                if (treeViewItems == null)
                {
                    treeViewItems = new RadObservableCollection<BaseProfilesViewModel>();
                }

                // Rebuilds only when empty. With Settings null the collection stays empty, so each
                // read tries the rebuild again and returns an empty collection.
                if (!treeViewItems.Any())
                {
                    // Paired with ResumeNotifications below, so the group additions reach the UI
                    // as one refresh.
                    treeViewItems.SuspendNotifications();
                    treeViewItems.Clear();
                    if (Settings != null)
                    {
                        // add all profiles considering QueueType <-> ProfileType
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Annotations));
                        // Each group gets its own BaseProfilesViewModel built from the same
                        // settings; the order of these Add calls is the order the groups appear in
                        // the tree.
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Archiving));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Classification));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Completion));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Compression));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Condition));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Conversion));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Stuf));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Mip));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.DupRemoval));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Export));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Extraction));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.FileInsertion));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.ImageCleanup));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Import));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Merging));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Notifications));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Packaging));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Plugins));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Recognition));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Removal));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Routing));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Scripting));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Separation));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Sorting));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.Validation));
                        treeViewItems.Add(new BaseProfilesViewModel(settings, BaseProfilesViewModel.ProfileGroups.ZoneRemoval));
                    }
                    // Runs even when Settings is null, so suspend and resume always stay paired.
                    treeViewItems.ResumeNotifications();
                }
                return treeViewItems;
            }
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        public static ProfilesCollectionViewModel Instance { get; } = new ProfilesCollectionViewModel();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilesCollectionViewModel"/> class.
        /// </summary>
        public ProfilesCollectionViewModel()
        {
            // Label of the root node.
            Name = "Profiles";
        }
    }
}
