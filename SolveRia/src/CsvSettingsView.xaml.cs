/*
 * Code-behind that copies the password box text into the type settings view model.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class CsvSettingsView : UserControl
    {
        public CsvSettingsView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// PasswordBox.Password is not a dependency property, so it cannot be bound in markup and
        /// is copied here on each change; nothing is copied while DataContext is null.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                (this.DataContext as TypeSettingsViewModel).Password = (sender as PasswordBox).Password;
            }
        }
    }
}
