using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerFileScriptView.xaml
    /// </summary>
    public partial class TriggerFileScriptView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerFileScriptView()
        {
            InitializeComponent();
        }
    }
}
