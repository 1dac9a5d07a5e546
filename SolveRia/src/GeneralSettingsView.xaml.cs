/*
 * Code-behind for the general settings control; its only logic forwards text-box right-button
 * presses and the DataContext to CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class GeneralSettingsView : UserControl
    {
        public GeneralSettingsView()
        {
            InitializeComponent();
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

    }
}
