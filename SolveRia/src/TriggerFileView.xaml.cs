using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerFileView.xaml
    /// </summary>
    public partial class TriggerFileView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerFileView()
        {
            InitializeComponent();
        }
    }
}
