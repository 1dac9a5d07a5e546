using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerFileTextView.xaml
    /// </summary>
    public partial class TriggerFileTextView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerFileTextView()
        {
            InitializeComponent();
        }
    }
}
