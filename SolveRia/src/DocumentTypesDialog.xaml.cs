/*
 * Code-behind for a RadWindow that passes every user action to its DocumentTypesDialogViewModel.
 * Double-clicking the available list calls AddAssignedDocumentType. Double-clicking the assigned
 * list first copies the list box's SelectedIndex into the view model and then calls
 * RemoveAssignedDocumentType. Save runs SaveCommand with the window as parameter, Cancel closes
 * with a false dialog result, and closing disposes the view model. Wheel and right-click handling
 * go to shared handlers in CECommonUI.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DocumentTypesDialog.xaml
    /// </summary>
    public partial class DocumentTypesDialog : RadWindow
    {
        public DocumentTypesDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The window is the command parameter; this handler itself neither closes the window nor
        /// sets DialogResult.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as DocumentTypesDialogViewModel).SaveCommand.Execute(this);
        }

        /// <summary>
        /// Closed fires however the window was closed, whether by Cancel, by Save or from the title
        /// bar, so the view model is disposed in each case.
        /// </summary>
        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            (this.DataContext as DocumentTypesDialogViewModel).Dispose();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// The shared handler receives the window's DataContext rather than the event arguments.
        /// </summary>
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender,
                this.DataContext);
        }



        private void AvailableDocumentTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as DocumentTypesDialogViewModel).AddAssignedDocumentType();
        }

        /// <summary>
        /// SelectedAssignedIndex is set before the remove call so it holds the double-clicked
        /// list's current selection. It is -1 when nothing is selected.
        /// </summary>
        private void AssignedDocumentTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as DocumentTypesDialogViewModel).SelectedAssignedIndex = (sender as Telerik.Windows.Controls.RadListBox).SelectedIndex;
            (this.DataContext as DocumentTypesDialogViewModel).RemoveAssignedDocumentType();
        }

    }
}
