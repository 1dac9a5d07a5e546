/*
 * Code-behind that only builds the PDF export settings view from its markup.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class PdfExportSettingsView : UserControl
    {
        public PdfExportSettingsView()
        {
            InitializeComponent();
        }

    }
}
