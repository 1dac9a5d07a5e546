/*
 * Code-behind with no state of its own that sends wheel, right-button, field-editor load and grid
 * context-menu events to the shared CommonEventHandler. Each handler passes along the data context
 * where the shared code needs it. The menu handler also hands over the RadGridView the menu opened
 * on. The editor handler names BaseLocatorViewModel.SelectedItemValue through nameof.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows;
using Telerik.Windows.Controls;

using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorZoneRegFieldsView.xaml
    /// </summary>
    public partial class LocatorZoneRegFieldsView : UserControl
    {
        public LocatorZoneRegFieldsView()
        {
            this.InitializeComponent();
        }

        #region EventHandling

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextEditorStyleFieldValue_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonEventHandler.TextEditorStyleFieldValue_Loaded(sender, this.DataContext, nameof(BaseLocatorViewModel.SelectedItemValue));
        }

        private void GridContextMenu_Opening(Object sender, RadRoutedEventArgs e)
        {
            RadContextMenu cm = sender as RadContextMenu;
            // UIElement is the control the menu was opened on, cast here to the RadGridView the
            // shared handler works with.
            var editor = cm.UIElement as RadGridView;
            CommonEventHandler.GridContextMenu_Opening(this.DataContext, editor, cm, e);
        }

        private void TextBox_PreviewMouseRightButtonDown(Object sender, MouseButtonEventArgs e)
        {
            CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }
        #endregion
    }
}
