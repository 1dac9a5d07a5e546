/*
 * Code-behind for a user control whose only logic forwards preview mouse-wheel events to a shared
 * handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountGroupView.xaml
    /// </summary>
    public partial class AccountGroupView : UserControl
    {
        public AccountGroupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired from the XAML; passes sender and arguments on unchanged.
        /// </summary>
        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
