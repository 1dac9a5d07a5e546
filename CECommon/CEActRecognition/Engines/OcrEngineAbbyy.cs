/*
 * Cleans every page of an image file with ImageMagick, following an advanced cleanup profile, and
 * writes the cleaned pages into a new temporary folder. PerformCleanupTest checks that the file
 * exists, reports progress, loads all pages, runs CleanPage on each one and writes them together
 * under the input's file name. Cancellation is checked before each page. CleanPage applies the
 * profile's steps in a fixed order, so later steps such as the black-and-white conversion work on
 * the output of the earlier ones.
 */
using System;
using System.IO;
using System.Threading;
using CEActImageCleanup.Settings;
using CECommon.Structures;
using ImageMagick;

namespace CEActRecognition.Engines
{
    /// <summary>
    /// The engine Abbyy's image preparation. The engine is not here: an advanced cleanup profile
    /// is applied with ImageMagick, step by step as the profile names it.
    /// </summary>
    public class OcrEngineAbbyy
    {
        /// <summary>
        /// May be null, in which case progress reports are skipped.
        /// </summary>
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public OcrEngineAbbyy(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// Cleans every page of the image as the profile says and writes the result under the
        /// file's name into a new folder; returns its path.
        /// </summary>
        public string PerformCleanupTest(string fileName, CleanupAdvancedSettings settings)
        {
            // Checking first gives a clear FileNotFoundException before any temporary folder is
            // created.
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File to clean up not found: " + fileName, fileName);
            this.progress?.Report(new ProgressMessage("Performing cleanup: " + fileName, this.processId));
            // Each call makes its own temporary subdirectory, so repeated tests of the same file
            // do not overwrite each other. The folder is not deleted here, because the returned
            // path points into it.
            string output = Path.Combine(Directory.CreateTempSubdirectory("cleanup").FullName, Path.GetFileName(fileName));
            using (MagickImageCollection pages = new MagickImageCollection(fileName))
            {
                foreach (IMagickImage<byte> page in pages)
                {
                    // Checked before each page, so a cancellation stops between pages and nothing
                    // is written.
                    this.ct.ThrowIfCancellationRequested();
                    CleanPage(page, settings);
                }
                // Writing the whole collection keeps all pages in one file. ImageMagick picks the
                // format from the output name's extension.
                pages.Write(output);
            }
            return output;
        }

        private static void CleanPage(IMagickImage<byte> page, CleanupAdvancedSettings settings)
        {
            // Geometrical distortions (camera pictures) have no counterpart here.
            if (settings.CorrectOrientation == AdvancedCleanupOrientation.Auto)
                page.AutoOrient();
            // Zero and negative values both leave the density alone. Only the stored dpi changes,
            // not the pixels.
            if (settings.CorrectResolution > 0)
                page.Density = new Density(settings.CorrectResolution, settings.CorrectResolution, DensityUnit.PixelsPerInch);
            if (settings.DeskewImage)
                page.Deskew(new Percentage(40));
            if (settings.CropImage)
            {
                page.Trim();
                // Trim leaves the old page geometry as an offset, and ResetPage clears it so the
                // written image starts at the origin.
                page.ResetPage();
            }
            if (settings.RemoveMotionBlur)
                page.Sharpen();
            // Correlated noise gets the wider 5-pixel median window, while white noise gets 3.
            if (settings.NoiseRemoval.IsEnabled)
                page.MedianFilter(settings.NoiseRemoval.NoiseModel == CleanupNoiseModels.CorrelatedNoise ? 5u : 3u);
            // Any value from 0 up turns despeckling on. The size itself is not used.
            if (settings.RemoveGarbage >= 0)
                page.Despeckle();
            if (settings.RemoveObjects.IsEnabled)
            {
                // Objects: pixels near the colour become white; Background: all other pixels do.
                page.ColorFuzz = new Percentage(30);
                // Yellow is also the fallback for any value not listed.
                MagickColor color = settings.RemoveObjects.Color switch
                {
                    CleanupRemoveObjectsColors.Red => MagickColors.Red,
                    CleanupRemoveObjectsColors.Green => MagickColors.Green,
                    CleanupRemoveObjectsColors.Blue => MagickColors.Blue,
                    _ => MagickColors.Yellow
                };
                if (settings.RemoveObjects.Mode == CleanupRemoveObjectsModes.Objects)
                    page.Opaque(color, MagickColors.White);
                else
                    page.InverseOpaque(color, MagickColors.White);
            }
            if (settings.EqualizeBrightness == AdvancedCleanupBrightness.Auto)
                page.Normalize();
            if (settings.EnhanceLocalContrast)
                page.Clahe(new Percentage(12.5), new Percentage(12.5), 128, 3);
            if (settings.SmoothTexture)
                page.GaussianBlur(0, 0.8);
            if (settings.InvertImage)
                page.Negate();
            // Runs last, so the earlier filters work on the full-tone image. Setting Bilevel then
            // stores one bit per pixel.
            if (settings.ConvertToBw.IsEnabled)
            {
                page.Grayscale();
                if (settings.ConvertToBw.EnableDithering)
                    page.OrderedDither("o8x8");
                else
                    page.Threshold(new Percentage(50));
                page.ColorType = ColorType.Bilevel;
            }
        }
    }
}
