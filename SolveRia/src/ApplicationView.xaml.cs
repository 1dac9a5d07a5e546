using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ApplicationView.xaml
    /// </summary>
    public partial class ApplicationView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ApplicationView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }
    }
}
