/*
 * Holds the single root node of the databases tree and its three group children. Assigning
 * Settings empties the child list, so the next read of TreeViewItems builds one DatabasesViewModel
 * per group from the new settings. Until Settings is set, TreeViewItems returns an empty
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using CECommon;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using CEImport.Settings;
using Telerik.Windows.Data;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class DatabasesCollectionViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Shared instance created with the type; the constructor is public, so other instances can
        /// still be made.
        /// </summary>
        public static DatabasesCollectionViewModel Instance { get; } = new DatabasesCollectionViewModel();
        CEImport.Settings.CEBaseSettings settings;
        RadObservableCollection<DatabasesViewModel> treeViewItems = null;
        public DatabasesCollectionViewModel()
        {
            Name = "Databases";
        }

        public CEImport.Settings.CEBaseSettings Settings
        {
            get { return settings; }
            set
            {
                settings = value;
                // Clearing defers the rebuild to the next TreeViewItems read, which the
                // notification below prompts the tree to make.
                treeViewItems?.Clear();
                OnPropertyChanged("TreeViewItems");
            }
        }

        public RadObservableCollection<DatabasesViewModel> TreeViewItems
        {
            get
            {
                if (treeViewItems == null)
                {
                    treeViewItems = new RadObservableCollection<DatabasesViewModel>();
                }

                // The groups are built only while the list is empty, so once per Settings value;
                // the order of the Add calls below is the display order.
                if (!treeViewItems.Any() && Settings != null)
                {
                    // Suspending notifications lets the three additions reach the bound tree as a
                    // single refresh.
                    treeViewItems.SuspendNotifications();
                    treeViewItems.Clear();
                    treeViewItems.Add(new DatabasesViewModel(settings, DatabasesViewModel.DatabaseGroups.Dictionary));
                    treeViewItems.Add(new DatabasesViewModel(settings, DatabasesViewModel.DatabaseGroups.LocalDatabase));
                    treeViewItems.Add(new DatabasesViewModel(settings, DatabasesViewModel.DatabaseGroups.RelationalDatabase));
                    treeViewItems.ResumeNotifications();
                }
                return treeViewItems;
            }
        }

        public TreeViewItemViewModel SelectedItem { get; set; }
    }
}
