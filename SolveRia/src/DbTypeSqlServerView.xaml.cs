using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DbTypeSqlServerView.xaml
    /// </summary>
    public partial class DbTypeSqlServerView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DbTypeSqlServerView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handle the two types of authentication: windows and server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            RadioButton currentSender = sender as RadioButton;

            // Exactly one of the two radio buttons matches by name; a click on any other button
            // changes nothing.
            if ((sender as RadioButton).Name.Equals(this.rdoAuth.Name))
            {
                ((DbTypeSqlServerViewModel)DataContext).SetIntegratedSecurity(false);
            }
            if (currentSender.Name.Equals(this.rdoIntSec.Name))
            {
                ((DbTypeSqlServerViewModel)DataContext).SetIntegratedSecurity(true);
            }
        }

        /// <summary>
        /// Update the password property when changed from the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The password is pushed by hand because a PasswordBox password cannot be data bound.
            // The null check covers events raised before the view model is attached.
            if (DataContext is not null)
                ((DbTypeSqlServerViewModel)DataContext).Password = ((PasswordBox)sender).Password;
        }
    }
}
