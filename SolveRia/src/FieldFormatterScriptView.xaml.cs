using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormatterScriptView.xaml
  /// </summary>
  public partial class FieldFormatterScriptView : UserControl
  {
    /// <summary>
    /// All behaviour comes from XAML bindings; no code-behind handlers exist.
    /// </summary>
    public FieldFormatterScriptView() => InitializeComponent();
  }
}
