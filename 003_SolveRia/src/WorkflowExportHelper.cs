using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.Model;

namespace SolveRia
{
    /// <summary>
    /// Puts a diagram on a page of a fixed document (PDF export of the rules flow).
    /// </summary>
    public static class WorkflowExportHelper
    {
        /// <summary>
        /// A page the size of the diagram's bounds.
        /// </summary>
        public static RadFixedPage ExportDiagram(RadDiagram diagram, Rect bounds)
        {
            return new RadFixedPage { Size = bounds.Size };
        }
    }
}
