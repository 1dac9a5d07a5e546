using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Editing;

namespace SolveRia
{
    /// <summary>
    /// Puts a diagram on a page of a fixed document (PDF export of the rules flow).
    /// </summary>
    public static class WorkflowExportHelper
    {
        /// <summary>
        /// A page the size of the diagram's bounds, with the picture of the diagram within them
        /// (at 96 dpi, on white).
        /// </summary>
        public static RadFixedPage ExportDiagram(RadDiagram diagram, Rect bounds)
        {
            var page = new RadFixedPage { Size = bounds.Size };

            // The panel that holds the shapes; the bounds are in its coordinates.
            Visual shapes = diagram.ChildrenOfType<Canvas>().First();
            var picture = new DrawingVisual();
            using (DrawingContext context = picture.RenderOpen())
            {
                var area = new Rect(bounds.Size);
                context.DrawRectangle(Brushes.White, null, area);
                context.DrawRectangle(new VisualBrush(shapes) { Viewbox = bounds, ViewboxUnits = BrushMappingMode.Absolute, Stretch = Stretch.None }, null, area);
            }
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(picture);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var png = new MemoryStream())
            {
                encoder.Save(png);
                png.Position = 0;
                new FixedContentEditor(page).DrawImage(png, bounds.Width, bounds.Height);
            }
            return page;
        }
    }
}
