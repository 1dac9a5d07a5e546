using CECommon;
using CECommonUI;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LoggingServerView.xaml
    /// </summary>
    public partial class LoggingServerView : UserControl
    {
        /// <summary>
        /// The view model is held only between Loaded and Unloaded, so the event can be detached
        /// from the same instance it was attached to.
        /// </summary>
        private LoggingServerViewModel? vm;
        /// <summary>
        /// The value -2 can never equal a real last index, which is at least -1, so the first batch
        /// of lines always scrolls.
        /// </summary>
        private int previousSelectedIndex = -2;

        /// <summary>
        /// Constructor
        /// </summary>
        public LoggingServerView()
        {
            // Initializes the visual component.
            InitializeComponent();
        }

        private void LoggingServerView_TextLinesFilled()
        {
            // The count is taken from the filtered view, so the last index is the last visible
            // line and not the last line received.
            int lastIndex = ((lstLogging.Items as System.Windows.Data.CollectionView).Cast<object>()).Count() - 1;
            //Auto scroll
            if (lastIndex >= 0 && previousSelectedIndex != lastIndex)
            {
                //Need to force the refresh if there is a filter on the logging list
                lstLogging.SelectedItem = (((System.Windows.Data.CollectionView)lstLogging.Items).GetItemAt(lastIndex));
                // The layout is updated before ScrollIntoView so a newly added item has a
                // container to scroll to.
                lstLogging.UpdateLayout();
                lstLogging.ScrollIntoView(lstLogging.SelectedItem);
                // The last index is remembered so a batch that adds no visible line does not
                // reselect and scroll again.
                previousSelectedIndex = lastIndex;
            } 
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing and disabling the list stops lines from being pushed to a view that is
            // no longer shown. Nothing is done when Loaded has not set vm beforehand.
            if (vm is null)
            {
                return;
            }
            vm.UnsubscribeEvents();
            vm.EnableLogList = false;
            vm = null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is LoggingServerViewModel)
            {
                vm = (DataContext as LoggingServerViewModel);
                // The view subscribes on every load, and the matching unsubscribe is done on
                // unload.
                vm.TextLinesFilled += LoggingServerView_TextLinesFilled;
                vm.EnableLogList = true;
            }
        }

        /// <summary>
        /// Override the default selection in the TextBox 'MouseDoubleClick' event, 
        /// it allows user to double click on "Item was removed" item without breaking the UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((TextBox)sender).CaretIndex = ((TextBox)sender).Text.Length;
        }
    }
}
