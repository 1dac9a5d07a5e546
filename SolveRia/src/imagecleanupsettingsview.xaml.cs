/*
 * Code-behind that only loads the image cleanup settings markup.
 */
using Telerik.Windows.Controls;

namespace SolveRia;

public partial class ImageCleanupSettingsView
{
	public ImageCleanupSettingsView()
	{
		InitializeComponent();
	}
}
