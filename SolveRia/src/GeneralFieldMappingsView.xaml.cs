/*
 * Code-behind for the general field mappings grid, which passes its context-menu opening,
 * text-editor loading and text-box right-button presses to CommonEventHandler together with the
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CECommon;
using CECommonUI;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia
{
    public partial class GeneralFieldMappingsView : UserControl
    {
        public GeneralFieldMappingsView()
        {
            InitializeComponent();
        }
        private void gridContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
			// This uses the same field-grid menu helper as FieldMappingsView, but unlike that view
			// it does not cancel grid deletion.
			CommonEventHandler.FieldGridContextMenu_Opening( DataContext, radGridView, sender as RadContextMenu, e );
        }
        private void TextEditorStyleFieldValue_Loaded(object sender, RoutedEventArgs e)
        {
			CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, DataContext, "SelectedFieldValue");
        }
        private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
        }

    }
}
