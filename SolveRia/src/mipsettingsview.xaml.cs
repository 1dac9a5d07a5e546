/*
 * Code-behind for MIP settings that copies the password box's text into the view model's
 * ClientSecret on each change.
 */
using System.Windows.Controls;

namespace SolveRia;

/// <summary>
/// Interaction logic for MipSettingsView.xaml
/// </summary>
public partial class MipSettingsView
{
	public MipSettingsView()
	{
		InitializeComponent();
	}

	private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
	{
		// A non-null DataContext that is not a MipViewModel makes the cast throw.
		if (DataContext != null)
		{
			((MipViewModel)DataContext).ClientSecret = ((PasswordBox)sender)?.Password;
		}
	}
}
