using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for PatternTypePeriodView.xaml</summary>
public partial class PatternTypePeriod : UserControl
{
    public PatternTypePeriod()
    {
        InitializeComponent();
    }
}
