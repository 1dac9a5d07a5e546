/*
 * Tree-browsing dialog that reports save or cancel through DialogResult and loads tree branches
 * lazily. Items are prepared with the root level expanded and every deeper level collapsed.
 * Load-on-demand is enabled only where the item's view model reports IsLoadOnDemand. When a node
 * asks to load, a 200 millisecond timer defers LoadSubFolders. The node is then expanded if
 * children arrived, and load-on-demand is turned off so it does not fire again for that container.
 */
using CECommonUI;
using System;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Threading;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for BrowseCheckedItemsDialog.xaml
    /// </summary>
    public partial class BrowseCheckedItemsDialog : RadWindow
    {
        public BrowseCheckedItemsDialog()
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
                // The load is deferred to a later dispatcher tick through a timer that stops
                // itself on its first tick, so each request does its work once.
                var timer = new DispatcherTimer()
                {
                    Interval = TimeSpan.FromMilliseconds(200)
                };
                timer.Tick += (_, __) =>
                {
                    timer.Stop();
                    if (oItem.IsLoadOnDemand)
                    {
                        oItem.LoadSubFolders();
                    }
                    {
                        if (oItem.Children != null && oItem.Children.Count > 0)
                        {
                            itemContainer.IsExpanded = true;
                        }
                        else
                        {
                            itemContainer.IsExpanded = false;
                        }
                        // Load-on-demand is switched off whether or not children were found, so an
                        // empty folder stays collapsed instead of asking to load again.
                        itemContainer.IsLoadOnDemandEnabled = false;
                    }
                };
                timer.Start();
            }
            else
            {
                // Items that are not browse view models have nothing to load, so lazy loading is
                // simply disabled for them.
                itemContainer.IsLoadOnDemandEnabled = false;
            }
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            e.PreparedItem.IsLoadOnDemandEnabled = false;
            e.PreparedItem.IsExpanded = true;
            if (e.PreparedItem.Level > 0)
            {
                e.PreparedItem.IsLoadOnDemandEnabled = (e.PreparedItem.Item as BaseDestinationBrowseItemViewModel).IsLoadOnDemand;
                e.PreparedItem.IsExpanded = false;
            }
        }
    }
}
