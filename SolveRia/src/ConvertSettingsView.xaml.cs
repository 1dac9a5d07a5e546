/*
 * Code-behind for the convert settings view, which moves file types between two lists and forwards
 * mouse-wheel events. A double-click on the supported-types list runs the view model's add
 * command. A double-click on the convert-types list runs its remove command. Both commands get a
 * null parameter, so they act on state the view model already holds.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

using System.Windows.Input;
using CECommon;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace SolveRia
{
    public partial class ConvertSettingsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns a fixed name no matter which instance asks for it.
        /// </summary>
        public string ViewName { get { return "BatchStructureView"; } }
        
        public ConvertSettingsView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Moves a type into the convert list through the view model's add command rather than
        /// changing the lists here.
        /// </summary>
        private void SupportedTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as ConvertSettingsViewModel).AddSupportedFileCommand.Execute(null);
        }

        private void ConvertTypes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (this.DataContext as ConvertSettingsViewModel).RemoveSupportedFileCommand.Execute(null);
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel handling is shared with other views through CommonEventHandler.
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }
    }
}
