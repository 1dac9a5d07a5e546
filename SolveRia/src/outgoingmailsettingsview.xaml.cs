namespace SolveRia
{
	/// <summary>
	/// Interaction logic for OutgoingMailSettingsView.xaml
	/// </summary>
	public partial class OutgoingMailSettingsView 
	{
		/// <summary>
		/// Code-behind for the outgoing mail settings screen; its content and bindings come from
		/// the XAML.
		/// </summary>
		public OutgoingMailSettingsView()
		{
			InitializeComponent();
		}
	}
}
