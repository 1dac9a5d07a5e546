using Telerik.Windows.Controls;
using System.Windows;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for MailAccountFolderAliasesView.xaml
    /// </summary>
    public partial class MailAccountFolderAliasesView : System.Windows.Controls.UserControl
    {
        public MailAccountFolderAliasesView()
        {
            InitializeComponent();
        }

        private void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The shared handler decides the menu contents from the data context and grid state.
            CommonEventHandler.GridContextMenu_Opened(DataContext, radGridView, gridContextMenu);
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
            System.Windows.Data.BindingOperations.ClearAllBindings(radGridView);
            // Resetting the current cell drops the grid's last link to a row item.
            radGridView.CurrentCellInfo = null;

            // Clear the control bindings
            System.Windows.Data.BindingOperations.ClearAllBindings(this);
        }
    }
}
