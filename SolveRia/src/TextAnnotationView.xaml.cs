using System.Windows.Input;
using CECommonUI;

namespace SolveRia;

/// <summary>
///   Interaction logic for TextAnnotationView.xaml
/// </summary>
public partial class TextAnnotationView
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="TextAnnotationView"/> class.
    /// </summary>
    public TextAnnotationView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// The right-click on a text box goes to the shared handler, as in the other annotation views.
    /// </summary>
    private void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        CommonEventHandler.TextBox_PreviewMouseRightButtonDown(sender, DataContext);
    }
}
