/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>Interaction logic for BaseFolderTreeView.xaml</summary>
public partial class BaseFolderTreeView : UserControl
{
    public BaseFolderTreeView()
    {
        InitializeComponent();
    }
}
