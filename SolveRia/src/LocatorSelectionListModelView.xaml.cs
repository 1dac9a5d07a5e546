/*
 * Code-behind that asks a SelectionListModelLocatorViewModel DataContext to refresh its model
 * versions each time the versions drop-down opens.
 */
using System;
using System.Windows.Controls;

namespace SolveRia
{
    public partial class LocatorSelectionListModelView : UserControl
    {
        public LocatorSelectionListModelView()
        {
            InitializeComponent();
        }

        private void ModelVersions_DropDownOpened(object sender, EventArgs e)
        {
            if (DataContext is SelectionListModelLocatorViewModel vm)
                vm.RefreshModelVersions();
        }
    }
}
