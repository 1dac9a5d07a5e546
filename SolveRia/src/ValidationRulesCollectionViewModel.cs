using CECommon.Structures;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;
using SolveRia.Properties;
using Telerik.Windows.Data;
using CEImport.Settings;
using System.Linq;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for Validation Rules Collection.
    /// This is used from data stored in the left-facing tree view in RoutingTreeView.xaml.
    /// </summary>
    public class ValidationRulesCollectionViewModel : TreeViewItemViewModel
    {
        private CEBaseSettings settings;
        private RadObservableCollection<ValidationRulesViewModel> treeViewItems;

        /// <summary>
        /// Constructor of ValidationRulesCollectionViewModel.
        /// </summary>
        public ValidationRulesCollectionViewModel()
        {
            // This is the root node label shown in the tree.
            Name = "Validation Rules";
        }

        /// <summary>
        /// Shared instance of Validation Rules Collection View Model Class.
        /// </summary>
        public static ValidationRulesCollectionViewModel Instance { get; } = new ValidationRulesCollectionViewModel();

        /// <summary>
        /// Property of CEBase Setting used in UI.
        /// Setting it clears the tree view items so they are rebuilt.
        /// </summary>
        public CEBaseSettings Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.settings = value;
                // Clearing leaves the collection empty, which makes the TreeViewItems getter
                // rebuild the groups from the new settings on its next read.
                this.treeViewItems?.Clear();
                this.OnPropertyChanged(nameof(this.TreeViewItems));
            }
        }

        /// <summary>
        /// Property of Tree View Items for Tree View used in UI.
        /// It stores Observable Collections (ValidationRulesViewModel) of each rule type.
        /// </summary>
        public RadObservableCollection<ValidationRulesViewModel> TreeViewItems
        {
            get
            {
                if (this.treeViewItems == null)
                {
                    this.treeViewItems = new RadObservableCollection<ValidationRulesViewModel>();
                }

                // The groups are rebuilt only when the collection is empty and settings exist;
                // with null settings the tree stays empty.
                if (!this.treeViewItems.Any() && this.Settings != null)
                {
                    // Notifications are suspended so the tree receives one refresh instead of
                    // eight separate adds.
                    this.treeViewItems.SuspendNotifications();
                    this.treeViewItems.Clear();

                    // The order of these adds is the order in which the group nodes appear in the
                    // tree.
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Database));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Date));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Function));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Invoice));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.List));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Regex));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Script));
                    this.treeViewItems.Add(new ValidationRulesViewModel(this.settings, ValidationRulesViewModel.ItemGroups.Simple));

                    this.treeViewItems.ResumeNotifications();
                }
                return this.treeViewItems;
            }
        }

        /// <summary>
        /// Property of Affiliated Class Object about Tree View Item View Model used in UI.
        /// </summary>
        public TreeViewItemViewModel SelectedItem { get; set; }
    }
}
