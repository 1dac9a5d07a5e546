/*
 * Copies the SMTP password from a PasswordBox into the outgoing mail connection view model on each
 * change.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for SmtpView.xaml
    /// </summary>
    public partial class SmtpView : UserControl
    {
        public SmtpView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Done by hand because PasswordBox.Password cannot be bound; skipped while DataContext is
        /// null.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((OutgoingMailConnectionTypeViewModel)DataContext).Password = ((PasswordBox)sender).Password;
            }
        }
    }
}
