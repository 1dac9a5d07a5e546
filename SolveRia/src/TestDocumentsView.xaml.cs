/*
 * Copies the typed text of two editable combo boxes into the view model when they lose focus, so
 * entered values reach the model even if never picked from the list.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TestDocumentsView.xaml
    /// </summary>
    public partial class TestDocumentsView
    {
        public TestDocumentsView()
        {
            InitializeComponent();
        }

        private void RadComboBoxDocumentSet_LostFocus(object sender, RoutedEventArgs e)
        {
            ((TestDocumentsViewModel)DataContext).DocumentsFolder = ((RadComboBox)sender).Text;
        }

        private void RadComboBoxTestSuite_LostFocus(object sender, RoutedEventArgs e)
        {
            ((TestDocumentsViewModel)DataContext).TestSuiteFile = ((RadComboBox)sender).Text;
        }
    }
}
