/*
 * Relational database view whose only code-behind forwards preview mouse wheel events to the
 * shared CommonEventHandler helper.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for RelationalDatabaseView.xaml
    /// </summary>
    public partial class RelationalDatabaseView : UserControl
    {
        public RelationalDatabaseView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
