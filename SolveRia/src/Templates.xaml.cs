using System.Windows;

namespace SolveRia;

/// <summary>
/// Interaction logic for Templates.xaml
/// </summary>
public partial class MainResources : ResourceDictionary
{
}
