using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for AccountGroupsView.xaml
/// </summary>
public partial class AccountGroupsView : UserControl
{
}
