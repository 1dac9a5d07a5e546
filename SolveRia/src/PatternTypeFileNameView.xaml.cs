/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeFileNameView.xaml</summary>
public partial class PatternTypeFileNameView : UserControl
{
    public PatternTypeFileNameView()
    {
        InitializeComponent();
    }
}
