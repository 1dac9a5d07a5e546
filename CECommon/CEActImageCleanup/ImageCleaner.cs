/*
 * Cleans every page of each listed image with ImageMagick and writes the result into a new
 * temporary folder, keeping each input's file name. Each file takes one of four paths, chosen by
 * the profile: an external command line, the predefined LZW contrast process, the internal filter
 * chain of CleanPage, or an unchanged copy. CleanPage runs its filters in a fixed order, and
 * RemoveLines and Limit are its helpers. Files are done one at a time, so a missing file, a
 * failing command or a cancellation stops the run after the files already written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CEActImageCleanup.Settings;
using CEActImageCleanup.Settings.Filters;
using CECommon.Structures;
using ImageMagick;

namespace CEActImageCleanup
{
    /// <summary>
    /// Cleans images (every page of a multi-page image) with ImageMagick as a standard cleanup
    /// profile says, and writes each cleaned image under its own name into a new folder.
    /// </summary>
    public class ImageCleaner
    {
        /// <summary>
        /// Optional; when null, no progress is reported. processId tags each message so the
        /// receiver can tell runs apart.
        /// </summary>
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;

        public ImageCleaner(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// Returns the cleaned files, in the order of files. The predefined process writes an
        /// LZW-compressed TIFF; the others keep the file's format.
        /// </summary>
        public List<string> PerformCleanup(List<string> files, CleanupSettings settings)
        {
            // Each call gets a fresh folder. Two inputs with the same file name map to the same
            // output path, and the later one overwrites the earlier.
            string folder = Directory.CreateTempSubdirectory("cleanup").FullName;
            List<string> result = new List<string>();
            foreach (string file in files)
            {
                // Cancellation is checked only between files, never inside one.
                this.ct.ThrowIfCancellationRequested();
                if (!File.Exists(file))
                    throw new FileNotFoundException("File to clean up not found: " + file, file);
                this.progress?.Report(new ProgressMessage("Cleaning up image: " + file, this.processId));
                string output = Path.Combine(folder, Path.GetFileName(file));
                switch (settings.CleanupProcess)
                {
                    case CleanupProcess.CmdLine:
                        RunCommandLine(settings, file, output);
                        break;
                    // Predefined matches only when its process is PredefLzwContrast; any other
                    // predefined process falls through to the plain copy.
                    case CleanupProcess.Predefined when settings.PredefinedProcess is PredefLzwContrast lzw:
                        // For example, scan.png becomes <folder>/scan.tif, because the pages are
                        // always written as TIFF.
                        output = Path.ChangeExtension(output, ".tif");
                        using (MagickImageCollection pages = new MagickImageCollection(file))
                        {
                            foreach (IMagickImage<byte> page in pages)
                            {
                                page.SigmoidalContrast(lzw.Contrast, new Percentage(lzw.MidPoint));
                                page.Depth = (uint)lzw.Depth;
                                page.Quality = (uint)lzw.CompressionQuality;
                                page.Settings.Compression = CompressionMethod.LZW;
                            }
                            // All pages go into one multi-page TIFF.
                            pages.Write(output, MagickFormat.Tiff);
                        }
                        break;
                    case CleanupProcess.Internal:
                        using (MagickImageCollection pages = new MagickImageCollection(file))
                        {
                            foreach (IMagickImage<byte> page in pages)
                                CleanPage(page, settings);
                            // No format is given, so ImageMagick picks it from the output's
                            // extension, which is the input's own.
                            pages.Write(output);
                        }
                        break;
                    default:
                        File.Copy(file, output, true);
                        break;
                }
                result.Add(output);
            }
            return result;
        }

        private static void RunCommandLine(CleanupSettings settings, string file, string output)
        {
            // CmdLineArgs is a format string: {0} is the input path and {1} the output path, e.g.
            // "{0} -deskew 40% {1}". The paths are not quoted, so the template must quote them
            // when they can hold spaces.
            using (Process process = Process.Start(new ProcessStartInfo(settings.CmdLineFileName, string.Format(settings.CmdLineArgs ?? "", file, output)) { UseShellExecute = false }))
            {
                process.WaitForExit();
                // Success needs both a zero exit code and an output file.
                if (process.ExitCode != 0 || !File.Exists(output))
                    throw new Exception(settings.CmdLineFileName + " did not write " + output + " (exit code " + process.ExitCode + ")");
            }
        }

        /// <summary>
        /// The order matters: borders are trimmed before deskewing, resolution is settled before
        /// rescaling, and colour reduction comes last.
        /// </summary>
        private static void CleanPage(IMagickImage<byte> page, CleanupSettings settings)
        {
            if (settings.Rotation != 0)
                page.Rotate(settings.Rotation);
            if (settings.BlackBorderRemoval.IsEnabled)
            {
                // Trim cuts edges near black, within a 20% fuzz. ResetPage clears the leftover
                // canvas offset so it isn't written with the page.
                page.BackgroundColor = MagickColors.Black;
                page.ColorFuzz = new Percentage(20);
                page.Trim();
                page.ResetPage();
            }
            if (settings.Deskew.IsEnabled)
                page.Deskew(new Percentage(40));
            if (settings.Deshade.IsEnabled)
                page.WhiteThreshold(new Percentage(80));
            if (settings.Despeckle.IsEnabled)
                page.Despeckle();
            if (settings.StreakRemoval.IsEnabled)
                page.MedianFilter(3);
            if (settings.HorLineRemoval.IsEnabled)
                RemoveLines(page, "50x1");
            if (settings.VertLineRemoval.IsEnabled)
                RemoveLines(page, "1x50");

            // An image without a density gives 0. It is not resampled, but a lower density limit
            // still labels it.
            double dpi = page.Density.ChangeUnits(DensityUnit.PixelsPerInch).X;
            double resample = Limit(dpi, settings.ResampleDpiLowerLimit, settings.ResampleDpiUpperLimit);
            // Example: at 600 dpi with an upper limit of 300, the page is resampled to 300, and
            // the density limits are then checked against 300.
            if (dpi > 0 && resample != dpi)
            {
                page.Resample(resample, resample);
                dpi = resample;
            }
            // Density only relabels the resolution; no pixels change.
            double density = Limit(dpi, settings.DensityDpiLowerLimit, settings.DensityDpiUpperLimit);
            if (density != dpi)
                page.Density = new Density(density, density, DensityUnit.PixelsPerInch);

            if (settings.RescalePerc > 0 && settings.RescalePerc != 100)
                page.Resize(new Percentage(settings.RescalePerc));
            // Greater makes this shrink only, keeping the aspect ratio. With a maximum width of
            // 1000, a 2000x3000 page becomes 1000x1500, and a missing limit keeps the current
            // size.
            if (settings.RescaleMaxWidth > 0 || settings.RescaleMaxHeight > 0)
                page.Resize(new MagickGeometry(settings.RescaleMaxWidth > 0 ? (uint)settings.RescaleMaxWidth : page.Width, settings.RescaleMaxHeight > 0 ? (uint)settings.RescaleMaxHeight : page.Height) { Greater = true });

            switch (settings.ImageColorMode)
            {
                case ImageColorModes.Grayscale:
                    page.Grayscale();
                    break;
                case ImageColorModes.BlackWhite:
                    page.Grayscale();
                    switch (settings.ConvertMonoSettings.MonoConversionMode)
                    {
                        case MonoConversionModes.AdvancedDithering:
                            page.OrderedDither("o8x8");
                            break;
                        case MonoConversionModes.ErrorDiffusion:
                            page.Quantize(new QuantizeSettings { Colors = 2, ColorSpace = ColorSpace.Gray, DitherMethod = DitherMethod.FloydSteinberg });
                            break;
                        default:
                            page.Threshold(new Percentage(50));
                            break;
                    }
                    // Bilevel makes the page be written as 1 bit per pixel.
                    page.ColorType = ColorType.Bilevel;
                    break;
            }
        }

        /// <summary>
        /// Whitens the dark lines at least as long as the kernel (e.g. "50x1": horizontal lines of
        /// 50 pixels and longer).
        /// </summary>
        private static void RemoveLines(IMagickImage<byte> page, string kernel)
        {
            // Negating turns dark lines bright. Opening with the rectangle keeps only bright runs
            // that fill the kernel, and adding these back clamps the line pixels to white: a black
            // line pixel becomes 0 + 255 = 255. Shorter strokes vanish in the opening, so text
            // adds almost nothing.
            using (IMagickImage<byte> lines = page.Clone())
            {
                lines.Negate();
                lines.Morphology(new MorphologySettings { Method = MorphologyMethod.Open, Kernel = Kernel.Rectangle, KernelArguments = kernel });
                page.Composite(lines, CompositeOperator.Plus);
            }
        }

        /// <summary>
        /// The value brought within the limits; a limit of 0 is none.
        /// </summary>
        private static double Limit(double value, int lower, int upper)
        {
            // The lower limit is tested first. For example, (150, 200, 300) gives 200, and (450,
            // 200, 300) gives 300.
            if (lower > 0 && value < lower)
                return lower;
            if (upper > 0 && value > upper)
                return upper;
            return value;
        }
    }
}
