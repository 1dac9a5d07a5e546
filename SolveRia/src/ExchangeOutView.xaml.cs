/*
 * Pushes the password and client secret typed into two PasswordBoxes onto the view model, since
 * PasswordBox.Password cannot be data-bound.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ExchangeOutView.xaml
    /// </summary>
    public partial class ExchangeOutView : UserControl
    {
        public ExchangeOutView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((OutgoingMailConnectionTypeViewModel)DataContext).Password = ((PasswordBox)sender).Password;
            }
        }

        /// <summary>
        /// Casts the same DataContext to ExchangeOutViewModel, whereas the password handler casts
        /// to OutgoingMailConnectionTypeViewModel; a mismatched type throws InvalidCastException.
        /// </summary>
        private void ClientSecret_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((ExchangeOutViewModel)DataContext).ClientSecret = ((PasswordBox)sender).Password;
            }
        }
    }
}
