using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerMinDateModifiedView.xaml
    /// </summary>
    public partial class TriggerMinDateModifiedView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerMinDateModifiedView()
        {
            InitializeComponent();
        }
    }
}
