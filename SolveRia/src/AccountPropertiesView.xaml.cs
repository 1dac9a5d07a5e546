/*
 * Keeps a multi-select RadComboBox and the view model's SelectedServers list in step. Selection
 * changes made by the user are copied into the list, and when a data context arrives the list is
 * pushed back into the box. The handler is detached during that push so the two directions do not
 * feed each other.
 */
using Telerik.Windows.Controls;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountProperties.xaml
    /// </summary>
    public partial class AccountPropertiesView : UserControl
    {
        public AccountPropertiesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds newly selected items as strings, skipping ones already present, and removes
        /// deselected ones.
        /// </summary>
        private void RadComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AccountPropertiesViewModel viewModel = DataContext as AccountPropertiesViewModel;
            if (viewModel != null)
            {
                foreach (var selectedItem in e.AddedItems)
                {
                    if (!viewModel.SelectedServers.Contains(selectedItem))
                    {
                        viewModel.SelectedServers.Add(selectedItem.ToString());
                    }
                }
                foreach (var selectedItem in e.RemovedItems)
                {
                    viewModel.SelectedServers.Remove(selectedItem.ToString());
                }
            }
        }

        private void RadComboBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AccountPropertiesViewModel viewModel = DataContext as AccountPropertiesViewModel;
            RadComboBox radComboBox = sender as RadComboBox;
            if (viewModel != null)
            {
                // Detached because Clear below raises SelectionChanged with every item as removed,
                // which would empty SelectedServers before the loop reads it.
                radComboBox.SelectionChanged -= RadComboBox_SelectionChanged;

                (sender as RadComboBox).SelectedItems.Clear();
                foreach (string item in viewModel.SelectedServers)
                {
                    (sender as RadComboBox).SelectedItems.Add(item);
                }

                radComboBox.SelectionChanged += RadComboBox_SelectionChanged;
            }
        }
    }
}
