using System.Windows;
using System.Windows.Controls;

namespace SolveRia;

/// <summary>
///   Interaction logic for ServiceServerView.xaml
/// </summary>
public partial class ServiceServerView
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="ServiceServerView"/> class.
    /// </summary>
    public ServiceServerView()
    {
        // Only builds the XAML-defined view; behaviour lives in its data context.
        InitializeComponent();
    }
}
