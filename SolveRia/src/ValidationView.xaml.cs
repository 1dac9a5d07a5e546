/*
 * Drives the validation list. Double-clicking a row goes to the selected item's error, and the
 * toggle buttons rebuild the distinct-value filter on the Weight column from their checked states.
 */
using System.Windows;
using CECommon.Interfaces;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ValidationView.xaml
    /// </summary>
    public partial class ValidationView
    {
        public ValidationView()
        {
            InitializeComponent();
        }

        private void radGridView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The as-cast gives null when the presentation is not a list model, and the
            // double-click then does nothing.
            ValidationListViewModel viewModel = ((ValidationViewModel)DataContext).ValidationPresentation as ValidationListViewModel;
            if (viewModel != null && viewModel.SelectedValidationItem != null)
            {
                viewModel.SelectedValidationItem.GoToError();
            }
        }

        private void RadToggleButton_Click(object sender, RoutedEventArgs e)
        {
            IColumnFilterDescriptor filterDescriptor = radGridView.Columns["Weight"].ColumnFilterDescriptor;
            // Suspending notifications lets the clear and the additions apply as one filter change
            // instead of refiltering after each step.
            filterDescriptor.SuspendNotifications();
            // Starting from an empty set means unchecked buttons drop their weight from the
            // filter.
            filterDescriptor.DistinctFilter.Clear();
            if (btnErrors.IsChecked == true)
            {
                filterDescriptor.DistinctFilter.AddDistinctValue(ValidateResult.Weights.Error);
            }
            if (btnWarnings.IsChecked == true)
            {
                filterDescriptor.DistinctFilter.AddDistinctValue(ValidateResult.Weights.Warning);
            }
            if (!btnWarnings.IsChecked == true && !btnWarnings.IsChecked == true)
            {
                filterDescriptor.DistinctFilter.AddDistinctValue(ValidateResult.Weights.Info);
            }
            filterDescriptor.ResumeNotifications();
        }
    }
}
