/*
 * Name-entry RadWindow where the Save As button and Enter in a text box both run SaveNameCommand
 * on the ScriptNameDialogViewModel, passing the window. Cancel closes with a false dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ScriptNameDialog.xaml
    /// </summary>
    public partial class ScriptNameDialog : RadWindow
    {
        public ScriptNameDialog()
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
        /// window.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ScriptNameDialogViewModel).SaveNameCommand.Execute(this);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter is checked on KeyUp, so the command runs once for each release of the key.
            if (e.Key == Key.Enter)
            {
                (this.DataContext as ScriptNameDialogViewModel).SaveNameCommand.Execute(this);
            }
        }

    }
}
