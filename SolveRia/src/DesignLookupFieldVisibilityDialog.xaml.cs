/*
 * Field visibility dialog. Its single button handler just closes the window and leaves
 * DialogResult unset.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DesignLookupFieldVisibilityDialog.xaml
    /// </summary>
    public partial class DesignLookupFieldVisibilityDialog : RadWindow
    {
        public DesignLookupFieldVisibilityDialog()
        {
            InitializeComponent();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
