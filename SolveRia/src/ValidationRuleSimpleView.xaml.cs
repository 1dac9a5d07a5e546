/*
 * Code-behind for the simple validation rule view; its only logic passes preview mouse-wheel
 * events to the shared CommonEventHandler routine.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>
/// Interaction logic for ValidationRuleSimpleView.xaml
/// </summary>
public partial class ValidationRuleSimpleView : UserControl
{
    public ValidationRuleSimpleView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }
}
