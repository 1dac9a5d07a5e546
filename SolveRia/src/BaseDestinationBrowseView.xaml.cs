/*
 * Code-behind for a destination-browsing control: on mouse-up it copies the tree's selected item
 * into the view model's SelectedDestination, and it passes text-box right-button presses with the
 * DataContext to a shared handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;

namespace SolveRia
{
    public partial class BaseDestinationBrowseView : UserControl
    {
        public BaseDestinationBrowseView()
        {
            InitializeComponent();
        }
        private void TreeView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender != null)
            {
                MessageHandler.Log("WndMain - TreeView_PreviewMouseUp - Begin", 1);

                TreeView treeView = sender as TreeView;
                if (treeView != null)
                {
                    // This is a direct cast, so the DataContext must be a
                    // BaseDestinationBrowseViewModel or this line throws.
                    BaseDestinationBrowseViewModel ViewModel = (BaseDestinationBrowseViewModel)DataContext;

                    // Only the tree named tvDestinations updates the selection; when nothing is
                    // selected, SelectedDestination becomes null.
                    if (treeView.Name == "tvDestinations")
                    {
                        ViewModel.SelectedDestination = (BaseDestinationBrowseItemViewModel)treeView.SelectedItem;
                    }
                }

                MessageHandler.Log( "WndMain - TreeView_PreviewMouseUp - End", -1 );
            }
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

    }
}
