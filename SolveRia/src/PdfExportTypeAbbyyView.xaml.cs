/*
 * Code-behind that only builds this PDF export type view from its markup.
 */
using System.Windows.Controls;

namespace SolveRia
{
    public partial class PdfExportTypeAbbyyView : UserControl
    {
        public PdfExportTypeAbbyyView()
        {
            InitializeComponent();
        }

    }
}
