/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeOriginView.xaml</summary>
public partial class PatternTypeOriginView : UserControl
{
    public PatternTypeOriginView()
    {
        InitializeComponent();
    }
}
