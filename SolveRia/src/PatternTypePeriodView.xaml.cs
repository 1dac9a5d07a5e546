/*
 * Code-behind for a WPF user control whose content is declared in XAML.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypePeriodView.xaml</summary>
public partial class PatternTypePeriodView : UserControl
{
    public PatternTypePeriodView()
    {
        // Loads the XAML-declared content into this control.
        InitializeComponent();
    }
}
