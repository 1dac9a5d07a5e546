using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for OutputView.xaml
    /// </summary>
    public partial class OutputView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OutputView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
