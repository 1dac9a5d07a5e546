/*
 * Code-behind that forwards mouse-wheel and right-button events to CommonEventHandler and turns
 * double-clicks on two list boxes into calls on LocatorZoneGroupViewModel. A double-click on the
 * available list calls AddAssignedField. A double-click on the assigned list first copies that
 * list box's selected index into SelectedAssignedIndex and then calls RemoveAssignedDocumentType.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LocatorZoneGroupView.xaml
    /// </summary>
    public partial class LocatorZoneGroupView : UserControl
    {
        public LocatorZoneGroupView()
        {
            this.InitializeComponent();
        }

        #region EventHandling

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        private void TextBox_PreviewMouseRightButtonDown(Object sender, MouseButtonEventArgs e)
        {
            CECommonUI.CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, this.DataContext);
        }

        private void AvailableDocumentTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as LocatorZoneGroupViewModel).AddAssignedField();
        }

        /// <summary>
        /// The index is copied before the remove call, so the view model works on the list box's
        /// current selection. Both steps need the data context to be a LocatorZoneGroupViewModel.
        /// </summary>
        private void AssignedDocumentTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as LocatorZoneGroupViewModel).SelectedAssignedIndex = (sender as RadListBox).SelectedIndex;
            (this.DataContext as LocatorZoneGroupViewModel).RemoveAssignedDocumentType();
        }

        #endregion
    }
}
