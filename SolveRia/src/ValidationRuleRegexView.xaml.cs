/*
 * Code-behind for the view that edits regex-based validation rules. Mouse-wheel and grid
 * context-menu events go to shared CommonEventHandler routines, and typed text goes to the view
 * model to list matching patterns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveRia;

/// <summary>
/// Interaction logic for ValidationRuleRegexView.xaml
/// </summary>
public partial class ValidationRuleRegexView : UserControl
{
    public ValidationRuleRegexView()
    {
        InitializeComponent();
    }

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    /// <summary>
    /// Passes the box's full current text on every edit; if the DataContext is not a
    /// BaseFormatLocatorViewModel, nothing is called.
    /// </summary>
    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        (DataContext as BaseFormatLocatorViewModel)?.ShowMatchingPatterns((sender as TextBox)!.Text);
    }

    private void GridContextMenu_Opened(object sender, RoutedEventArgs e)
    {
        CommonEventHandler.GridContextMenu_Opened(DataContext, radGridViewPatterns, sender as RadContextMenu);
    }
}
