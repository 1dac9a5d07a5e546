/*
 * Prints plain text annotations by giving the shared Print routine two drawers that centre the
 * text in the annotation box, one for PDF pages and one for images; the base class handles
 * placement, borders, rotation, counters and placeholders.
 */
using System;
using System.Threading;
using CEActAnnotations.Settings;
using CECommon.Structures;
using PdfSharp.Drawing;
using SkiaSharp;

namespace CEActAnnotations
{
    /// <summary>
    /// Prints a text annotation on a document's file.
    /// </summary>
    public class AnnotationTextPrinter : BaseAnnotationPrinter
    {
        public AnnotationTextPrinter(IProgress<ProgressMessage> progress, int processId, CancellationToken ct) : base(progress, processId, ct)
        {
        }

        public void PrintText(WorkflowDocument document, Medium medium, TextAnnotationSettings settings, string annotationText, string counterFileName, AnnotationOutputData outputData)
        {
            // Both drawers centre the text, so PDF and image output line up the same way.
            Print(document, medium, settings, annotationText, counterFileName, outputData,
                (gfx, box, text) => DrawPdfText(gfx, box, text, XStringFormats.Center),
                (canvas, box, text) => DrawImageText(canvas, box, text, SKTextAlign.Center));
        }
    }
}
