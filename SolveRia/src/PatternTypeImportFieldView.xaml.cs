/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypeImportFieldView.xaml</summary>
public partial class PatternTypeImportFieldView : UserControl
{
    public PatternTypeImportFieldView()
    {
        InitializeComponent();
    }
}
