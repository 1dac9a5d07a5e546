/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class DupRemovalSettingsView : UserControl
    {
        public DupRemovalSettingsView()
        {
            InitializeComponent();
        }
    }
}
