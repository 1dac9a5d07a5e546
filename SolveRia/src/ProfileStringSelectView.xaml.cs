/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for ProfileStringSelectView.xaml</summary>
public partial class ProfileStringSelectView : UserControl
{
    public ProfileStringSelectView()
    {
        InitializeComponent();
    }
}
