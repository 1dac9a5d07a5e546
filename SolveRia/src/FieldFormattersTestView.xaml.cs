using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
  /// <summary>
  /// Interaction logic for FieldFormattersTestView.xaml
  /// </summary>
  public partial class FieldFormattersTestView : UserControl
  {
    /// <summary>
    /// Only bindings in XAML; no code-behind handlers exist.
    /// </summary>
    public FieldFormattersTestView() => InitializeComponent();
  }
}
