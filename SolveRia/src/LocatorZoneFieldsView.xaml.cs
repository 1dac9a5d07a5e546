/*
 * Code-behind that keeps no state of its own: each handler passes its event, and where needed the
 * data context, to the shared CommonEventHandler. The context-menu handler also passes the
 * RadGridView the menu was opened on. The field editor's Loaded handler passes the name of
 * BaseLocatorViewModel.SelectedItemValue, via nameof so the string follows any rename of that
 * property.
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
    /// Interaction logic for LocatorZoneFieldsView.xaml
    /// </summary>
    public partial class LocatorZoneFieldsView : UserControl
    {
        public LocatorZoneFieldsView()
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
            // The menu's UIElement is cast to RadGridView; if the menu was opened on another kind
            // of control, editor is null when it is passed on.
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
