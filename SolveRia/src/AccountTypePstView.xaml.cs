using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountTypePstView.xaml
    /// </summary>
    public partial class AccountTypePstView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public AccountTypePstView()
        {
            InitializeComponent();
        }
    }
}
