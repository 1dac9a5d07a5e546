/*
 * Service-name RadWindow where the Save button and Enter in a text box both run
 * CreateServiceCommand on the ServiceNameDialogViewModel, passing the window. Cancel closes with a
 * false dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ServiceNameDialog.xaml
    /// </summary>
    public partial class ServiceNameDialog : RadWindow
    {
        public ServiceNameDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The handler neither closes the window nor sets DialogResult; the command receives the
        /// window as its parameter.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ServiceNameDialogViewModel).CreateServiceCommand.Execute(this);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Enter, on key release, runs the command, taking the same path as the Save
            // button.
            if (e.Key == Key.Enter)
            {
                (this.DataContext as ServiceNameDialogViewModel).CreateServiceCommand.Execute(this);
            }
        }

    }
}
