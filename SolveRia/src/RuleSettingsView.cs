using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for RuleSettingsView.xaml
    /// </summary>
    public partial class RuleSettingsView : UserControl
    {
        /// <summary>
        /// The settings view has no behaviour of its own; it holds only its XAML content.
        /// </summary>
        public RuleSettingsView()
        {
            this.InitializeComponent();

        }
    }
}
