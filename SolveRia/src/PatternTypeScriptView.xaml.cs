/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeScriptView.xaml</summary>
public partial class PatternTypeScriptView : UserControl
{
    public PatternTypeScriptView()
    {
        InitializeComponent();
    }
}
