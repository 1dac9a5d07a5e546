/*
 * Code-behind for the validation rule test view; a right-button press on a text box is handed to a
 * shared handler together with the view's DataContext.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;

namespace SolveRia;
/// <summary>
/// Interaction logic for ValidationRuleTestView.xaml
/// </summary>
public partial class ValidationRuleTestView : UserControl
{
    public ValidationRuleTestView()
    {
        InitializeComponent();
    }

    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }
}
