/*
 * Checks that a Trainer turns PDFs grouped in category subfolders into a training data file in the
 * training folder and a model file beside it, and reports a file without text as an error. Pdf
 * builds each sample with PdfPig, drawing either Helvetica text or a gray SkiaSharp image. Each
 * test instance has its own temporary folder, deleted on Dispose. The test sets EngineHolder's
 * engine, then calls InitializeTrainingData and Train in that order.
 */
using System.Text.Json;
using CEClassBuilder;
using CECommon.Structures;
using SkiaSharp;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.ClassBuilder
{
    public class TrainerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with an empty folder.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("trainer").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>A one-page PDF with the text, or with only an image when text is null.</summary>
        internal static void Pdf(string file, string text)
        {
            var builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            if (text != null)
                page.AddText(text, 20, new PdfPoint(72, 700), builder.AddStandard14Font(Standard14Font.Helvetica));
            else
            {
                using var bitmap = new SKBitmap(40, 40);
                bitmap.Erase(SKColors.Gray);
                using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
                // The image is 40 by 40 pixels, but it is placed in a 200 by 200 point box (272 -
                // 72 and 800 - 600).
                page.AddPng(png.ToArray(), new PdfRectangle(72, 600, 272, 800));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, builder.Build());
        }

        [Fact]
        public void CategoryFoldersGiveTrainingDataAndModel()
        {
            string training = Path.Combine(folder, "training");
            Pdf(Path.Combine(training, "Invoices", "i1.pdf"), "Invoice 1001");
            Pdf(Path.Combine(training, "Invoices", "i2.pdf"), "Invoice 1002");
            Pdf(Path.Combine(training, "Orders", "o1.pdf"), "Purchase order 77");
            // This file has only an image, so the test expects it as the single error and not as
            // an Orders sample.
            Pdf(Path.Combine(training, "Orders", "scan.pdf"), null);
            var messages = new List<ProgressMessage>();
            var locator = new ClassLocator { Name = "Documents", ModelTrainingFolder = training, ModelFileName = Path.Combine(folder, "model.ocm") };

            EngineHolder.Holder.Engine = new FREngine.Engine();
            var trainer = new Trainer(new ConsoleProgress<ProgressMessage>(messages.Add), locator);
            trainer.InitializeTrainingData();
            trainer.Train();

            // GetFiles is not recursive, so the PDFs in the category subfolders are not counted
            // here.
            Assert.Equal(new[] { "model.ocm" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            Assert.Equal(new[] { "TrainingData.otd" }, Directory.GetFiles(training).Select(Path.GetFileName));
            using var model = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "model.ocm")));
            // Orders counts 1, not 2, because scan.pdf was rejected.
            Assert.Equal(new Dictionary<string, int> { ["Invoices"] = 2, ["Orders"] = 1 }, model.RootElement.GetProperty("Categories").Deserialize<Dictionary<string, int>>());
            ProgressMessage error = Assert.Single(messages, p => p.Type == ProgressTypes.Error);
            Assert.Contains("scan.pdf: File " + Path.Combine(training, "Orders", "scan.pdf") + " doesn't contain information for text classifiers", error.Text);
        }
    }
}
