/*
 * Local database view whose only code-behind passes preview mouse wheel events on to the shared
 * CommonEventHandler.
 */
using CECommonUI;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocalDatabaseView.xaml
    /// </summary>
    public partial class LocalDatabaseView : UserControl
    {
        public LocalDatabaseView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
