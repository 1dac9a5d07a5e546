using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for ProfileSaveView.xaml
/// </summary>
public partial class ProfileSaveView : UserControl
{
    public ProfileSaveView()
    {
        InitializeComponent();
    }
}
