/*
 * Code-behind for a settings view that does nothing beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolveRia
{
	public partial class SeparationSettingsView : UserControl
	{
		public SeparationSettingsView()
		{
			this.InitializeComponent();
		}
	}
}
