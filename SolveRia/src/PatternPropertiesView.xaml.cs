/*
 * Code-behind for a WPF user control that loads its XAML layout and passes preview mouse-wheel
 * events to the shared CommonEventHandler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>Interaction logic for PatternPropertiesView.xaml</summary>
public partial class PatternPropertiesView : UserControl
{
    public PatternPropertiesView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }
}
