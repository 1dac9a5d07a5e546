/*
 * RadWindow whose only code-behind action is Cancel, which sets a false dialog result and closes
 * the window.
 */
using System.Windows;

using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for SeparatorSheetsDialog.xaml
    /// </summary>
    public partial class SeparatorSheetsDialog : RadWindow
    {
        public SeparatorSheetsDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close so the false result is already in place when
            // closing completes.
            this.DialogResult = false;
            this.Close();
        }

    }
}
