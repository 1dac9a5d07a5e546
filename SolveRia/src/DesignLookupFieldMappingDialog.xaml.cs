/*
 * Field mapping dialog whose only code-behind action is a button that closes the window without
 * setting a DialogResult.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DesignLookupFieldMappingDialog.xaml
    /// </summary>
    public partial class DesignLookupFieldMappingDialog : RadWindow
    {
        public DesignLookupFieldMappingDialog()
        {
            InitializeComponent();
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
