using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LoggingView.xaml
    /// </summary>
    public partial class LoggingView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LoggingView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
