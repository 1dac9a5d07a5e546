/*
 * Dialog window whose Save and Cancel buttons close it with DialogResult set to true or false, so
 * the caller can tell which button ended it.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AssembliesDialog.xaml
    /// </summary>
    public partial class AssembliesDialog : RadWindow
    {
        public AssembliesDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close so the result is in place when the window closes.
            this.DialogResult = false;
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
        }
    }
}
