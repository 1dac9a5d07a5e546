using Telerik.Windows.Controls;

namespace CECommonUI
{
	/// <summary>
	/// Requires a method that builds a context menu and a Telerik DelegateCommand to run from that
	/// menu.
	/// </summary>
	interface IContextMenu
	{
		void ComposeContextMenu();
		DelegateCommand RunContextCommand { get; }
	}
}
