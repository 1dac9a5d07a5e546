/*
 * Code-behind for a WPF user control that loads its XAML layout and passes preview mouse-wheel
 * events to the shared CommonEventHandler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>Interaction logic for ProjectView.xaml</summary>
public partial class ProjectView : UserControl
{
    public ProjectView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }
}
