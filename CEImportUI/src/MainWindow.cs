/*
 * Main window bound to a MainViewModel. It follows the log by selecting and scrolling to the
 * newest line whenever the view model reports new text, and it stops any running import when the
 * window is closing.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using CECommonUI;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace CEImportUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadWindow
    {
        protected CEClassBuilder.Importer importer;

        public MainWindow()
        {
            // Set before InitializeComponent so the DataContext is already present when the XAML
            // is loaded.
            DataContext = new MainViewModel();
            InitializeComponent();
        }

        /// <summary>
        /// -2 never equals a tested index, because an empty list returns at -1, so the first
        /// non-empty notification always selects. With 3 items, index 2 is selected and stored, and
        /// a later call still at 3 items does nothing.
        /// </summary>
        private int previousSelectedIndex = -2;

        void MainViewModel_TextLinesFilled()
        {
            int selectedIndex = lstLogging.Items.Count - 1;
            if (selectedIndex < 0)
                return;

            if (selectedIndex != previousSelectedIndex)
            {
                lstLogging.SelectedItem = lstLogging.Items.GetItemAt(selectedIndex);

                // Layout is updated before ScrollIntoView so the newly added item is in the list's
                // layout.
                lstLogging.UpdateLayout();
                lstLogging.ScrollIntoView(lstLogging.SelectedItem);
                previousSelectedIndex = selectedIndex;
            }

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                (this.DataContext as MainViewModel).TextLinesFilled += new TextLinesFilledHandler(MainViewModel_TextLinesFilled);                
            }

            // The RadWindow is hosted in a WPF Window, and the taskbar flag and icon are set on
            // that host.
            var wnd = (sender as RadWindow).ParentOfType<Window>();
            if (wnd != null)
            {
                wnd.ShowInTaskbar = true;
                wnd.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/CEImportUI;Component/Images/Brateria.ico", UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Ends any running import before the window closes.
        /// </summary>
        private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            (this.DataContext as MainViewModel).StopExecution();
        }

    }
}
