/*
 * Code-behind that only builds the standard PDF export type view from its markup.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class PdfExportTypeStandardView : UserControl
    {
        public PdfExportTypeStandardView()
        {
            InitializeComponent();
        }

    }
}
