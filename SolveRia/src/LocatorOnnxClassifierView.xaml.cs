/*
 * Code-behind that asks an OnnxClassifierLocatorViewModel DataContext to refresh its model
 * versions whenever the versions list is opened.
 */
using System;
using System.Windows.Controls;

namespace SolveRia
{
    public partial class LocatorOnnxClassifierView : UserControl
    {
        public LocatorOnnxClassifierView()
        {
            InitializeComponent();
        }

        private void VersionsOpened(object sender, EventArgs e)
        {
            if (DataContext is OnnxClassifierLocatorViewModel vm)
                vm.RefreshModelVersions();
        }
    }
}
