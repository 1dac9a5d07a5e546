using System.Windows.Controls;

namespace SolveRia
{
    public partial class ConversionTypeScriptSettingsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML. The panel is driven by bindings.
        /// </summary>
        public ConversionTypeScriptSettingsView()
        {
            InitializeComponent();
        }
    }
}
