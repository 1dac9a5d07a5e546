using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
