using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerFileSimpleView.xaml
    /// </summary>
    public partial class TriggerFileSimpleView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerFileSimpleView()
        {
            InitializeComponent();
        }
    }
}
