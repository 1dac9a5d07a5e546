/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypePdfTypeView.xaml</summary>
public partial class PatternTypePdfTypeView : UserControl
{
    public PatternTypePdfTypeView()
    {
        InitializeComponent();
    }
}
