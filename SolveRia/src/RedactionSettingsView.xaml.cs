using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Settings view for redaction.
    /// </summary>
    public partial class RedactionSettingsView : UserControl
    {
        public RedactionSettingsView()
        {
            // Builds the masked padding box and its converters from the XAML.
            InitializeComponent();
        }
    }
}
