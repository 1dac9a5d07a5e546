using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// Interaction logic for LicenseView.xaml
    /// </summary>
    public partial class LicenseView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseView()
        {
            // Initializes the visual component.
            this.InitializeComponent();
        }

        /// <summary>
        /// each time the control is show the license file is refreshed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each time the view is loaded, the current licence file is reloaded and the OCR
            // engine's licence is read again.
            if (DataContext is not null)
            {
                ((LicenseViewModel)DataContext).RefreshLicenseFile(((LicenseViewModel)DataContext).ActivatedLicenseFile,
                                                                              loadAbbyy: true);
            }
        }

        /// <summary>
        /// Control the zoom in / out
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CECommonUI.CommonEventHandler.HandlePreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Copy the license GUID to the clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopyGUID_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not null)
            {
                // The GUID is copied in its default string form.
                Clipboard.SetText(((LicenseViewModel)DataContext).DetailsVm.LicenseGUID.ToString());
            }
        }
    }
}
