/*
 * Code-behind for the script locator view, which only sets up its XAML and forwards mouse wheel
 * events.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public partial class LocatorScriptView : UserControl
    {
        public LocatorScriptView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Passes the wheel event unchanged to the shared CECommonUI handler.
        /// </summary>
        private void HandlePreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
