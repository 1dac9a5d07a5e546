/*
 * Prints a barcode annotation by passing BaseAnnotationPrinter.Print two draw callbacks: one for
 * PDF pages through PdfSharp's XGraphics and one for images through a SkiaSharp canvas. Each
 * callback splits the box into a barcode area and a caption area, renders the barcode with ZXing
 * into an SKBitmap, and draws the caption text unless CodeLocation is None.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Aspose.BarCode.Generation;
using CEActAnnotations.Settings;
using CECommon.Structures;
using PdfSharp.Drawing;
using SkiaSharp;
using ZXing;
using ZXing.Common;

namespace CEActAnnotations
{
    /// <summary>
    /// Prints a barcode of the annotation text on a document's file, with the text above or below
    /// it when CodeLocation says so. The barcode is drawn by ZXing.Net.
    /// </summary>
    public class AnnotationBarcodePrinter : BaseAnnotationPrinter
    {
        public AnnotationBarcodePrinter(IProgress<ProgressMessage> progress, int processId, CancellationToken ct) : base(progress, processId, ct)
        {
        }

        public void PrintBarcode(WorkflowDocument document, Medium medium, BarcodeAnnotationSettings settings, string annotationText, string counterFileName, AnnotationOutputData outputData)
        {
            Print(document, medium, settings, annotationText, counterFileName, outputData,
                (gfx, box, text) =>
                {
                    var (code, caption) = Split(settings, box.Left, box.Top, box.Width, box.Height);
                    // The PDF box is measured in points (1/72 inch), so it is scaled to pixels at
                    // the settings' Resolution; for example, 144 points at 300 gives 600 pixels,
                    // which are then drawn back into the box in points.
                    using (SKBitmap barcode = CreateBarcode(settings.BarcodeType, text, (int)(code.Width * settings.Resolution / 72), (int)(code.Height * settings.Resolution / 72)))
                        gfx.DrawImage(ToXImage(barcode), code.Left, code.Top, code.Width, code.Height);
                    // Only Left and Right map to side alignments; every other value centres the
                    // text.
                    if (settings.CodeLocation != CodeLocation.None)
                        DrawPdfText(gfx, new XRect(caption.Left, caption.Top, caption.Width, caption.Height), text, settings.CodeTextAlignment == TextAlignment.Left ? XStringFormats.CenterLeft : settings.CodeTextAlignment == TextAlignment.Right ? XStringFormats.CenterRight : XStringFormats.Center);
                },
                (canvas, box, text) =>
                {
                    var (code, caption) = Split(settings, box.Left, box.Top, box.Width, box.Height);
                    // On an image canvas the box is already measured in pixels, so no scaling is
                    // needed.
                    using (SKBitmap barcode = CreateBarcode(settings.BarcodeType, text, (int)code.Width, (int)code.Height))
                        canvas.DrawBitmap(barcode, code);
                    if (settings.CodeLocation != CodeLocation.None)
                        DrawImageText(canvas, caption, text, settings.CodeTextAlignment == TextAlignment.Left ? SKTextAlign.Left : settings.CodeTextAlignment == TextAlignment.Right ? SKTextAlign.Right : SKTextAlign.Center);
                });
        }

        /// <summary>
        /// A black on white barcode of the text, about width x height pixels.
        /// </summary>
        internal static SKBitmap CreateBarcode(AnnotationBarcodeTypes type, string text, int width, int height)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = type == AnnotationBarcodeTypes.DATAMATRIX ? BarcodeFormat.DATA_MATRIX : Enum.Parse<BarcodeFormat>(type.ToString()),
                Options = new EncodingOptions { Width = Math.Max(1, width), Height = Math.Max(1, height), Margin = 0, PureBarcode = true }
            };
            // Null text is encoded as an empty string.
            var pixels = writer.Write(text ?? "");
            // The bitmap takes the size ZXing produced, which can differ from the size requested.
            var bitmap = new SKBitmap(pixels.Width, pixels.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
            // Copies raw bytes, which relies on ZXing's pixel data having the same four-byte order
            // and row length as a Bgra8888 bitmap.
            Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
            return bitmap;
        }

        internal static XImage ToXImage(SKBitmap bitmap)
        {
            MemoryStream png = new MemoryStream();
            bitmap.Encode(png, SKEncodedImageFormat.Png, 100);
            // Encoding leaves the stream at its end, so it is rewound for XImage to read from the
            // start.
            png.Position = 0;
            return XImage.FromStream(png);
        }

        /// <summary>
        /// The barcode's part of the box and its text's part (a third of the box, above or below).
        /// </summary>
        private static (SKRect code, SKRect caption) Split(BarcodeAnnotationSettings settings, double left, double top, double width, double height)
        {
            float l = (float)left, t = (float)top, r = (float)(left + width), b = (float)(top + height);
            // The caption takes a third of the box height, for example 30 of 90, leaving 60 for
            // the code; with None it takes 0 and the code fills the box.
            float captionHeight = settings.CodeLocation == CodeLocation.None ? 0 : (b - t) / 3;
            // Above puts the caption at the top; any other location puts it at the bottom, where
            // with None it is an empty rectangle.
            return settings.CodeLocation == CodeLocation.Above
                ? (new SKRect(l, t + captionHeight, r, b), new SKRect(l, t, r, t + captionHeight))
                : (new SKRect(l, t, r, b - captionHeight), new SKRect(l, b - captionHeight, r, b));
        }
    }
}
