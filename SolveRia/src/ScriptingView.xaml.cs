using System.Windows;
using System.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for ScriptingView.xaml
    /// </summary>
    public partial class ScriptingView : UserControl
    {
        /// <summary>
        /// Code-behind holds no logic; the view is defined in its XAML.
        /// </summary>
        public ScriptingView()
        {
            InitializeComponent();
        }
    }
}
