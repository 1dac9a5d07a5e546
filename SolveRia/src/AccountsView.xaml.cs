using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountsView.xaml
    /// </summary>
    public partial class AccountsView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountsView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }

        /// <summary>
        /// Mouse double click on an account: no action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Accounts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handle the opening of the grid context menu
        /// </summary>
        private void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The grid and menu are passed by name so the shared handler can enable the menu items
            // that suit the current selection.
            CECommonUI.CommonEventHandler.GridContextMenu_Opened(DataContext, radGridView, GridContextMenu);
        }


        /// <summary>
        /// Handle the 'Name' property change 
        /// as a datagrid DataBinding don't update the tree when updating an edited record 
        /// 
        /// See :
        /// 
        /// https://stackoverflow.com/questions/5417747/restyling-selecteditem-in-wpf-treeview-when-another-item-gets-selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            // Raising the change for Name makes the tree refresh the renamed account, which the
            // grid binding alone does not do. The selected item is assumed to be a
            // TreeViewItemViewModel.
            if (((RadGridView)sender).SelectedItem is not null)
                (((RadGridView)sender).SelectedItem as CECommonUI.TreeViewItemViewModel).OnPropertyChanged(nameof(CECommonUI.TreeViewItemViewModel.Name));
        }


        /// <summary>
        /// Clean the UI grid bindings as the grid doesn't unloads automatically (needed only for user control) 
        /// thus preventing from deleting user file
        /// </summary>
        private void ClearBindings()
        {
            // Without this the grid keeps its bindings after unload, which keeps the user file
            // from being deleted.
            BindingOperations.ClearAllBindings(radGridView);
            // Clearing the current cell drops the grid's last reference to a bound record.
            radGridView.CurrentCellInfo = null;
        }

        /// <summary>
        /// Clear the GUI bindings to prevent errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            ClearBindings();
        }
    }
}
