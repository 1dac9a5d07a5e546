using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }

        /// <summary>
        /// The database is reached with Windows authentication (integrated security) or with a
        /// user id and password.
        /// </summary>
        private void Authentication_Click(object sender, RoutedEventArgs e)
        {
            ((BaseConfigurationViewModel)DataContext).Database.SetIntegratedSecurity(sender == rdoIntSec);
        }

        /// <summary>
        /// A PasswordBox's password cannot be bound, so it is handed to the database panel here.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is BaseConfigurationViewModel viewModel)
                viewModel.Database.Password = ((PasswordBox)sender).Password;
        }
    }
}
