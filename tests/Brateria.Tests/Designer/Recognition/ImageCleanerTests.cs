/*
 * Checks the image cleanup paths end to end on a generated PNG: ImageCleaner.PerformCleanup with
 * ordinary settings, PerformCleanup with a predefined process, OcrEngineAbbyy.PerformCleanupTest
 * with advanced settings, and PerformCleanup with an input that does not exist. Each test draws a
 * fresh image into a temporary folder. It then opens the written output with Magick.NET and checks
 * its size, pixels, colour count or compression.
 */
using CEActImageCleanup;
using CEActImageCleanup.Settings;
using CEActRecognition.Engines;
using ImageMagick;
using ImageMagick.Drawing;
using Xunit;

namespace Brateria.Tests.Designer.Recognition
{
    public class ImageCleanerTests : IDisposable
    {
        /// <summary>
        /// Made once per test, since xUnit builds a new instance of the class for each one. Dispose
        /// deletes it recursively, together with every image written into it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("cleanup").FullName;
        private readonly ImageCleaner cleaner = new ImageCleaner(null, 0, CancellationToken.None);

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// A white 400 x 200 grey image with a dark horizontal line across it at y = 100.
        /// </summary>
        private string LinedImage()
        {
            using var image = new MagickImage(MagickColors.White, 400, 200);
            new Drawables().StrokeColor(new MagickColor("#202020")).StrokeWidth(3).Line(0, 100, 399, 100).Draw(image);
            // The name is always the same, so a second call within one test would overwrite the
            // first image.
            string path = Path.Combine(folder, "scan.png");
            image.Write(path);
            return path;
        }

        [Fact]
        public void InternalCleanupWritesTheCleanedImage()
        {
            string input = LinedImage();
            var settings = new CleanupSettings { Rotation = 90, ImageColorMode = ImageColorModes.BlackWhite };
            settings.HorLineRemoval.IsEnabled = true;

            string output = Assert.Single(cleaner.PerformCleanup(new List<string> { input }, settings));

            // The output keeps the input's file name but is a different path, so the cleaned image
            // is written into another folder.
            Assert.NotEqual(input, output);
            Assert.Equal("scan.png", Path.GetFileName(output));
            using var cleaned = new MagickImage(output);
            // Rotated: the line is now vertical at x = 100, and line removal only takes horizontal ones.
            Assert.Equal((200u, 400u), (cleaned.Width, cleaned.Height));
            // A 90° clockwise turn maps (x, y) in the 400-wide, 200-high image to (199 - y, x).
            // The line at y = 100 therefore lands in column 99, and row 200 is a point along it.
            Assert.True(cleaned.GetPixels().GetPixel(99, 200).ToColor().R < 128);
            // Black-and-white mode leaves exactly two colours, even though the drawn line was dark
            // grey.
            Assert.Equal(2u, cleaned.TotalColors);
        }

        [Fact]
        public void PredefinedProcessWritesAnLzwTiff()
        {
            var settings = new CleanupSettings { CleanupProcess = CleanupProcess.Predefined, PredefinedProcessType = PredefinedProcessTypes.LzwContrast };

            string output = cleaner.PerformCleanup(new List<string> { LinedImage() }, settings)[0];

            // The LZW contrast process writes a .tif although the input was a PNG.
            Assert.Equal(".tif", Path.GetExtension(output));
            using var tiff = new MagickImage(output);
            Assert.Equal(CompressionMethod.LZW, tiff.Compression);
        }

        [Fact]
        public void AdvancedCleanupTestWritesTheCleanedImage()
        {
            var settings = new CleanupAdvancedSettings { InvertImage = true };
            settings.ConvertToBw.IsEnabled = true;

            string output = new OcrEngineAbbyy(null, 0, CancellationToken.None).PerformCleanupTest(LinedImage(), settings);

            using var cleaned = new MagickImage(output);
            // With inversion on, the white background at (10, 10) reads 0 and the dark line at
            // (200, 100) reads 255.
            Assert.Equal((0, 255), (cleaned.GetPixels().GetPixel(10, 10).ToColor().R, cleaned.GetPixels().GetPixel(200, 100).ToColor().R));
        }

        [Fact]
        public void MissingFileThrows()
        {
            // A missing input path makes the whole call throw rather than being skipped.
            Assert.Throws<FileNotFoundException>(() => cleaner.PerformCleanup(new List<string> { Path.Combine(folder, "none.png") }, new CleanupSettings()));
        }
    }
}
