using System.Windows.Controls;

namespace SolveRia;
/// <summary>
/// Interaction logic for ImageCleanupAdvancedSettingsView.xaml
/// </summary>
public partial class ImageCleanupAdvancedSettingsView : UserControl
{
    public ImageCleanupAdvancedSettingsView()
    {
        // Builds the XAML layout, so this must precede any access to named elements.
        InitializeComponent();
    }
}
