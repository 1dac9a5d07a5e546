using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for TriggerFileXmlView.xaml
    /// </summary>
    public partial class TriggerFileXmlView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public TriggerFileXmlView()
        {
            InitializeComponent();
        }
    }
}
