/*
 * Copies a PasswordBox's client secret into the mail account type view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountTypeExchangeView.xaml
    /// </summary>
    public partial class AccountTypeExchangeView : UserControl
    {
        public AccountTypeExchangeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound in XAML, so each change is pushed by hand; a null
        /// DataContext skips it.
        /// </summary>
        private void MsGraphClientSecret_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((AccountTypeMailViewModel)DataContext).MsGraphClientSecret = ((PasswordBox)sender).Password;
            }
        }
    }
}
