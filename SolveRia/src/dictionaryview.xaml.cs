/*
 * Dictionary view whose only code-behind hands preview mouse wheel events to the shared
 * CommonEventHandler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DictionaryView.xaml
    /// </summary>
    public partial class DictionaryView : UserControl
    {
        public DictionaryView()
        {
            InitializeComponent();
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
