/*
 * Folder-entry RadWindow where the OK button and Enter in a text box both call SaveProjectFolder
 * on the ProjectFolderDialogViewModel, passing the window. Cancel closes with a false dialog
 * result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ProjectFolderDialog.xaml
    /// </summary>
    public partial class ProjectFolderDialog : RadWindow
    {
        public ProjectFolderDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The window is passed to SaveProjectFolder; this handler does not close it or set
        /// DialogResult.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ProjectFolderDialogViewModel).SaveProjectFolder(this);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Enter, on key release, starts the save, following the same path as the OK
            // button.
            if (e.Key == Key.Enter)
            {
                (this.DataContext as ProjectFolderDialogViewModel).SaveProjectFolder(this);
            }
        }

    }
}
