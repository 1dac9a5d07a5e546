using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DbTypeOracleConnTnsView.xaml
    /// </summary>
    public partial class DbTypeOracleConnTnsView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DbTypeOracleConnTnsView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
