using System;
using Aspose.BarCode.Generation;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// An annotation printed as a barcode of its text.
    /// </summary>
    [Serializable]
    public class BarcodeAnnotationSettings : BaseAnnotationSettings
    {
        public AnnotationBarcodeTypes BarcodeType { get; set; }

        /// <summary>
        /// Where the barcode's text is printed with it; None prints the barcode only.
        /// </summary>
        public CodeLocation CodeLocation { get; set; } = CodeLocation.None;

        public TextAlignment CodeTextAlignment { get; set; } = TextAlignment.Center;

        /// <summary>
        /// Dots per inch of the barcode image put on PDF pages.
        /// </summary>
        public int Resolution { get; set; } = 300;
    }
}
