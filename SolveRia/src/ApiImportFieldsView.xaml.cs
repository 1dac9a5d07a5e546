using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ApiImportFieldsView.xaml
    /// </summary>
    public partial class ApiImportFieldsView : UserControl
    {
        public ApiImportFieldsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Unloaded Event of the UserControl control, 
        /// we want to clear the bindings when the control is unloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ClearBindings();
        }

        private void ClearBindings()
        {
            // The grid is cleared first and its current cell reset, so it holds no reference into
            // the view model after unload.
            BindingOperations.ClearAllBindings(radGridView);
            // Resetting the current cell drops the grid's last link to a row item.
            radGridView.CurrentCellInfo = null;

            // Clear the control bindings
            BindingOperations.ClearAllBindings(this);
        }
    }
}
