/*
 * Root tree node for field formatters. A shared Instance, once given a CEBaseSettings, builds four
 * group nodes on demand: Date, Script, Simple, then Amount. Assigning Settings clears those groups
 * and notifies TreeViewItems, so the next read rebuilds them from the new settings.
 */
using CEImport.Settings;
using CECommonUI;
using Telerik.Windows.Data;
using CECommon.Interfaces;

namespace SolveRia
{
    public class FieldFormattersCollectionViewModel : TreeViewItemViewModel
    {
        private CEBaseSettings settings;
        private RadObservableCollection<FieldFormattersViewModel> treeViewItems;

        public FieldFormattersCollectionViewModel() : base()
        { 
            Name = "Field Formatters"; 
        }

        public CEBaseSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;

                // The null-conditional skips clearing when the collection was never built.
                treeViewItems?.Clear();
                OnPropertyChanged(nameof(TreeViewItems));
            }
        }

        /// <summary>
        /// A single shared instance created when the type is first used, named "Field Formatters"
        /// by its constructor.
        /// </summary>
        public static FieldFormattersCollectionViewModel Instance { get; } = new FieldFormattersCollectionViewModel();

        public RadObservableCollection<FieldFormattersViewModel> TreeViewItems
        {
            get
            {
                treeViewItems ??= new RadObservableCollection<FieldFormattersViewModel>();

                // Rebuilds only when the collection is empty and settings are present. With null
                // settings it returns an empty collection, and once filled it is reused until
                // Settings is assigned again.
                if (!treeViewItems.Any() && Settings != null)
                {
                    treeViewItems.SuspendNotifications();
                    treeViewItems.Clear();
                    treeViewItems.Add(new FieldFormattersViewModel(settings, FieldFormattersViewModel.ItemGroups.Date));
                    treeViewItems.Add(new FieldFormattersViewModel(settings, FieldFormattersViewModel.ItemGroups.Script));
                    treeViewItems.Add(new FieldFormattersViewModel(settings, FieldFormattersViewModel.ItemGroups.Simple));
                    treeViewItems.Add(new FieldFormattersViewModel(settings, FieldFormattersViewModel.ItemGroups.Amount));
                    treeViewItems.ResumeNotifications();
                }

                return treeViewItems;
            }
        }

        public TreeViewItemViewModel SelectedItem { get; set; }
    }
}
