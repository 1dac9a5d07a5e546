/*
 * Code-behind for a field mappings grid that blocks row deletion and sends context-menu opening,
 * text-editor loading and text-box right-button presses, with the DataContext, to
 * CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public partial class FieldMappingsView : UserControl
    {
        public FieldMappingsView()
        {
            InitializeComponent();

            radGridView.Deleting += radGridView_Deleting;
        }

        private void radGridView_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Every delete request from the grid is cancelled, so rows cannot be removed through
            // the grid's built-in delete command.
            e.Cancel = true;
        }

        private void GridContextMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
			CommonEventHandler.FieldGridContextMenu_Opening( DataContext, radGridView, sender as RadContextMenu, e );
        }
        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
			// The editor is tied by name to the view model's SelectedFieldValue property.
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldValue");
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

    }
}
