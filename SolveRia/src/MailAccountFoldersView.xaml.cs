/*
 * Refreshes the folders view model and expands the whole tree on each new data context; wheel
 * previews go to a shared handler.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for MailAccountFoldersView.xaml
    /// </summary>
    public partial class MailAccountFoldersView : System.Windows.Controls.UserControl
    {
        public MailAccountFoldersView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ?. skips the refresh when the new DataContext is null or not this view model type.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (DataContext as MailAccountFoldersViewModel)?.RefreshFolders();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Each new tree data context opens fully expanded.
        /// </summary>
        private void RadTreeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as RadTreeView).ExpandAll();
        }
    }
}
