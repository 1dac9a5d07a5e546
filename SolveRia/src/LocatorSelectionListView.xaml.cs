/*
 * Code-behind for the selection list locator view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class LocatorSelectionListView : UserControl
    {
        public LocatorSelectionListView()
        {
            InitializeComponent();
        }
    }
}
