/*
 * Code-behind for a profile selection view that copies the text box's text into the view model on
 * every edit.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for ProfileSelectView.xaml
/// </summary>
public partial class ProfileSelectView
{
	public ProfileSelectView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// DataContext must be a BaseProfileSelectViewModel, or the assignment throws.
	/// </summary>
	private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
	{
		(DataContext as BaseProfileSelectViewModel).SaveAsText = (e.Source as TextBox).Text;
	}

}
