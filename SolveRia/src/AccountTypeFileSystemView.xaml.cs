using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for AccountTypeFileSystemView.xaml
    /// </summary>
    public partial class AccountTypeFileSystemView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is bound.
        /// </summary>
        public AccountTypeFileSystemView()
        {
            InitializeComponent();
        }
    }
}
