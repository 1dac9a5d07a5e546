using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.FilteringUI;
using System.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for MailAccountUsersView.xaml
    /// </summary>
    public partial class MailAccountUsersView : System.Windows.Controls.UserControl
    {
        public MailAccountUsersView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the value is pushed to the view model on every
        /// change.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Changes arriving before a data context is set are dropped.
            if (DataContext != null)
            {
                ((MailAccountUsersViewModel)DataContext).Password = ((PasswordBox)sender).Password;
            }
        }

        /// <summary>
        /// The client secret is copied on every keystroke, the same way as the password.
        /// </summary>
        private void ClientSecret_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((MailAccountUsersViewModel)DataContext).ClientSecret = ((PasswordBox)sender).Password;
            }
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
            radGridView.CurrentCellInfo = null;

            // Clear the control bindings
            BindingOperations.ClearAllBindings(this);
        }
    }
}
