/*
 * Code-behind of the lookup rule view: builds its XAML content and passes preview mouse-wheel
 * events to the shared handler in CommonEventHandler.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>
/// Interaction logic for ValidationRuleLookupView.xaml
/// </summary>
public partial class ValidationRuleLookupView : UserControl
{
    public ValidationRuleLookupView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }
}
