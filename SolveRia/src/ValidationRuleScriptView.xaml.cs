using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for ValidationRuleScriptView.xaml
/// </summary>
public partial class ValidationRuleScriptView : UserControl
{
    /// <summary>
    /// Has no code-behind logic; all behaviour comes from the XAML.
    /// </summary>
    public ValidationRuleScriptView()
    {
        InitializeComponent();
    }
}
