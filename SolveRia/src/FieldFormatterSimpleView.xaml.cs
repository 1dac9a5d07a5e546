/*
 * Code-behind for the simple formatter view. It forwards preview mouse-wheel events and text box
 * right-button presses to the shared CommonEventHandler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CECommonUI;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormatterSimpleView.xaml
  /// </summary>
  public partial class FieldFormatterSimpleView : UserControl
  {
    public FieldFormatterSimpleView() => InitializeComponent();

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    /// <summary>
    /// The handler passes the DataContext instead of the event arguments, so the shared handler
    /// works against this view's view model.
    /// </summary>
    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }
  }
}
