/*
 * Code-behind for a dialog with two behaviours: the close button shuts the window, and the context
 * menu is rebuilt from the view model every time it opens.
 */
using System.Windows;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DesignTableFieldCollectionDialog.xaml
    /// </summary>
    public partial class DesignTableFieldCollectionDialog
    {
        public DesignTableFieldCollectionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the window without setting a dialog result.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // Show or hide context menu entries
        private void radContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            // DataContext must be a DesignTableFieldCollectionDialogViewModel, or the cast yields
            // null and the next call throws. ComposeContextMenu runs before ItemsSource is read,
            // so each opening shows the freshly composed ContextMenuItems.
            var dataContext = this.DataContext as DesignTableFieldCollectionDialogViewModel;
            dataContext.ComposeContextMenu();
            (e.Source as RadContextMenu).ItemsSource = dataContext.ContextMenuItems;
        }
    }
}
