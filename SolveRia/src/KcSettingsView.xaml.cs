/*
 * Code-behind for the KcSettingsView control, which forwards text-box right-button presses with
 * the DataContext to CommonEventHandler and reports a fixed view name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class KcSettingsView : UserControl
    {
        public KcSettingsView()
        {
            InitializeComponent();
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }
        /// <summary>
        /// Always returns the class name as a literal.
        /// </summary>
        public string ViewName
        {
            get { return "KcSettingsView"; }
        }
    }
}
