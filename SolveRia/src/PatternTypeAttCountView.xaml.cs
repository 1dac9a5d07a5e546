/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeAttCountView.xaml</summary>
public partial class PatternTypeAttCountView : UserControl
{
    public PatternTypeAttCountView()
    {
        InitializeComponent();
    }
}
