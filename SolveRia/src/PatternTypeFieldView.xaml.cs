/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeFieldView.xaml</summary>
public partial class PatternTypeFieldView : UserControl
{
    public PatternTypeFieldView()
    {
        InitializeComponent();
    }
}
