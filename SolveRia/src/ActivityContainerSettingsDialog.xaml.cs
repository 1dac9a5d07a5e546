/*
 * Settings dialog window. When it is about to close, its DataContext view model is asked to check
 * for changed settings and is then disposed.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ActivityContainerSettingsDialog.xaml
    /// </summary>
    public partial class ActivityContainerSettingsDialog : RadWindow
    {
        public ActivityContainerSettingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings check runs before Dispose, so it still works on a view model that has not
        /// been released.
        /// </summary>
        private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            (this.DataContext as ActivityContainerSettingsDialogViewModel).CheckSettingsChanged();
            (this.DataContext as ActivityContainerSettingsDialogViewModel).Dispose();
        }
    }
}
