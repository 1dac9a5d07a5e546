/*
 * Code-behind for an authentication control that copies the PasswordBox text into the DataContext
 * on every password change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for AlfrescoAuthView.xaml
	/// </summary>
	public partial class AlfrescoAuthView : UserControl, IComponentConnector
	{
		#region Constructors

		public AlfrescoAuthView()
		{
			InitializeComponent();
		}

		#endregion

		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// Changes made before a DataContext is set are dropped, and the DataContext must be a
			// BaseAuthenticationViewModel for the cast to work.
			if (DataContext != null)
			{
				((BaseAuthenticationViewModel)DataContext).Password = ((PasswordBox)sender).Password;
			}
		}
	}
}
