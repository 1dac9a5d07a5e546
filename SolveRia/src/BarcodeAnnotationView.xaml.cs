/*
 * Code-behind for a barcode annotation view that routes right-clicks on its text boxes to a shared
 * handler.
 */
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for BarcodeAnnotationView.xaml
    /// </summary>
    public partial class BarcodeAnnotationView
    {
        public BarcodeAnnotationView()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the clicked text box and the view's current data context, not the event
            // arguments.
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }
    }
}
