/*
 * Code-behind for the date formatter view. It forwards preview mouse-wheel events to
 * CommonEventHandler and turns double-clicks on the two format lists into the view model's add and
 * remove commands.
 */
using CECommonUI;

using System.Windows.Controls;
using System.Windows.Input;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormatterDateView.xaml
  /// </summary>
  public partial class FieldFormatterDateView : UserControl
  {
    public FieldFormatterDateView() => InitializeComponent();

    private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      CommonEventHandler.HandlePreviewMouseWheel(sender, e);
    }

    /// <summary>
    /// A double-click on the available list runs the same AddAssignedCommand as the add button
    /// would, with no parameter. This assumes the DataContext is a FieldFormatterDateViewModel.
    /// </summary>
    private void AvailableFormats_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      FieldFormatterDateViewModel vm = this.DataContext as FieldFormatterDateViewModel;

      vm.AddAssignedCommand.Execute(null);
    }

    /// <summary>
    /// This mirrors the handler above for the assigned list, running RemoveAssignedCommand. It
    /// makes the same assumption about the DataContext.
    /// </summary>
    private void SelectedFormats_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      FieldFormatterDateViewModel vm = this.DataContext as FieldFormatterDateViewModel;

      vm.RemoveAssignedCommand.Execute(null);
    }
  }
}
