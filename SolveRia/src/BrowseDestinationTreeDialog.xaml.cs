/*
 * Destination-picking tree dialog: Save and Cancel set DialogResult to true or false and close the
 * window. Root items are prepared expanded with lazy loading off. Each deeper item starts
 * collapsed and loads lazily only if its view model's IsLoadOnDemand is set. A load request waits
 * 200 milliseconds on the dispatcher and then loads subfolders. It expands the node only when the
 * node now has children, and then disables further lazy loading for that node.
 */
using CECommonUI;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Threading;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for BrowseDestinationTreeDialog.xaml
    /// </summary>
    public partial class BrowseDestinationTreeDialog : RadWindow
    {
        public BrowseDestinationTreeDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void RadWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
        }

        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var itemContainer = e.OriginalSource as RadTreeViewItem;
            var item = itemContainer.Item;
            if (item is BaseDestinationBrowseItemViewModel oItem)
            {
                var timer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(200)
                };
                timer.Tick += (_, __) =>
                {
                    // Stopping the timer on the first tick makes each load request run its work
                    // exactly once.
                    timer.Stop();
                    if (oItem.IsLoadOnDemand)
                    {
                        oItem.LoadSubFolders();
                    }
                    {
                        // Children is checked for null as well as for being empty. A node with no
                        // children, such as an empty folder, is left collapsed.
                        if (oItem.Children != null && oItem.Children.Count > 0)
                        {
                            itemContainer.IsExpanded = true;
                        }
                        else
                        {
                            itemContainer.IsExpanded = false;
                        }
                        itemContainer.IsLoadOnDemandEnabled = false;
                    }
                };
                timer.Start();
            }
            else
            {
                itemContainer.IsLoadOnDemandEnabled = false;
            }
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            e.PreparedItem.IsLoadOnDemandEnabled = false;
            e.PreparedItem.IsExpanded = true;
            // Level 0 items keep the expanded, no-lazy-load state set above. Deeper levels take
            // their lazy-load flag from their view model and start collapsed.
            if (e.PreparedItem.Level > 0)
            {
                e.PreparedItem.IsLoadOnDemandEnabled = (e.PreparedItem.Item as BaseDestinationBrowseItemViewModel).IsLoadOnDemand;
                e.PreparedItem.IsExpanded = false;
            }
        }
    }
}
