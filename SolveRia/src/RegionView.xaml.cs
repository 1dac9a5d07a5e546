/*
 * Code-behind that only loads the region view's XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public partial class RegionView : UserControl
	{
		public RegionView()
		{
			this.InitializeComponent();
		}
	}
}
