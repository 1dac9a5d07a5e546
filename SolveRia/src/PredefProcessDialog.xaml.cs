/*
 * Code-behind for a RadWindow where Cancel closes with a false dialog result and Save passes the
 * window to the PredefProcessDialogViewModel's SaveCommand.
 */
using System.Windows;

using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for PredefProcessDialog.xaml
    /// </summary>
    public partial class PredefProcessDialog : RadWindow
    {
        public PredefProcessDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The window is the command parameter; this handler neither closes the window nor sets
        /// DialogResult.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as PredefProcessDialogViewModel).SaveCommand.Execute(this);
        }

        /// <summary>
        /// Nothing runs on close, so the view model is not disposed here.
        /// </summary>
        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
        }

    }
}
