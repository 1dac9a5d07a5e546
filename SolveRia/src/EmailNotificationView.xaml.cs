/*
 * WPF user control code-behind that loads its XAML layout and forwards text box right-clicks to a
 * shared handler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia
{
    public partial class EmailNotificationView : UserControl
    {
        public EmailNotificationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the sender and this view's DataContext, not the event args, to the shared
        /// handler.
        /// </summary>
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }
    }
}
