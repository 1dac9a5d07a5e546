using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>
///   Interaction logic for ActivityTestView.xaml
/// </summary>
public partial class ActivityTestView
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="ActivityTestView"/> class.
    /// </summary>
    public ActivityTestView()
    {
        // Only builds the XAML-defined view.
        InitializeComponent();
    }

    /// <summary>
    /// The right-click on a text box goes to the shared handler with this view's data context.
    /// </summary>
    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }
}
