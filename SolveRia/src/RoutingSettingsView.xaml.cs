/*
 * Code-behind for a settings view whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolveRia
{
	public partial class RoutingSettingsView : UserControl
	{
		public RoutingSettingsView()
		{
			this.InitializeComponent();
		}
	}
}
