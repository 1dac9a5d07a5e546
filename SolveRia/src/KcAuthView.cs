/*
 * Code-behind for an authentication control that pushes each password change from the PasswordBox
 * into the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;


namespace SolveRia
{
	/// <summary>
	/// Interaction logic for KcAuthView.xaml
	/// </summary>
	public partial class KcAuthView : UserControl, IComponentConnector
	{
		#region Constructors

		public KcAuthView()
		{
			InitializeComponent();
		}

		#endregion

		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// Edits made without a DataContext are ignored. A DataContext that is not a
			// BaseAuthenticationViewModel makes the cast throw.
			if (DataContext != null)
			{
				((BaseAuthenticationViewModel)DataContext).Password = ((PasswordBox)sender).Password;
			}
		}
	}
}
