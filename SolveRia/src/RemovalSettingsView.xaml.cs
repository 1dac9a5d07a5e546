/*
 * Code-behind whose only work is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
	public partial class RemovalSettingsView : UserControl
	{
		public RemovalSettingsView()
		{
			this.InitializeComponent();
		}
	}
}
