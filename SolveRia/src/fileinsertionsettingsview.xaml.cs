using System.Windows.Controls;
namespace SolveRia
{
    /// <summary>
    /// Interaction logic for FileInsertionSettingsView.xaml
    /// </summary>
    public partial class FileInsertionSettingsView : UserControl
    {
        public FileInsertionSettingsView()
        {
            // Loads the declared XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
