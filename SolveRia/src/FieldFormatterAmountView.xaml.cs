/*
 * Code-behind for the amount formatter view; its only logic passes preview mouse-wheel events to
 * the shared CommonEventHandler.
 */
using CECommonUI;

using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormatterAmountView.xaml
  /// </summary>
  public partial class FieldFormatterAmountView : UserControl
  {
    public FieldFormatterAmountView() => InitializeComponent();

    /// <summary>
    /// Wired from the XAML; the sender and event arguments are passed through unchanged, so
    /// CommonEventHandler decides what happens to the wheel event.
    /// </summary>
    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }
  }
}
