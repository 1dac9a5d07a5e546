using System.IO;
using CECommon.Ext;

namespace CECommon.Imaging
{
    /// <summary>
    /// Renders PDF pages to PNG images with poppler's pdftoppm, for recognition of pages that
    /// hold only images.
    /// </summary>
    public static class PdfPageRenderer
    {
        /// <summary>
        /// Renders one page (one-based) at 300 dpi into the folder and returns the image's path.
        /// </summary>
        public static string RenderPage(string pdfFile, int pageNumber, string folder)
        {
            string outputBase = Path.Combine(folder, "page" + pageNumber);
            ExternalTool.Run("pdftoppm", "-f", pageNumber.ToString(), "-l", pageNumber.ToString(), "-r", "300", "-png", "-singlefile", pdfFile, outputBase);
            return outputBase + ".png";
        }
    }
}
