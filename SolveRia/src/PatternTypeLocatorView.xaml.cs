/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeLocatorView.xaml</summary>
public partial class PatternTypeLocatorView : UserControl
{
    public PatternTypeLocatorView()
    {
        InitializeComponent();
    }
}
