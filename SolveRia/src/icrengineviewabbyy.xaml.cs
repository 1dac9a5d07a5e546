using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for IcrEngineViewAbbyy.xaml
/// </summary>
public partial class IcrEngineViewAbbyy
{
	/// <summary>
	/// Code-behind for the Abbyy ICR engine settings; its content and bindings come from the XAML.
	/// </summary>
	public IcrEngineViewAbbyy()
	{
		InitializeComponent();
	}
}
