using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for DbTypeOracleConnDataSourceView.xaml
    /// </summary>
    public partial class DbTypeOracleConnDataSourceView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DbTypeOracleConnDataSourceView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
