/*
 * Checks ClassLocator in two ways: on a real PDF, and on validation of model paths. Execute
 * recognises the document with its OcrSettings and stores the result on the document's medium.
 * Validate resolves file names against the folder of a project found through the shared
 * ProjectsCollection.
 */
using CEActRecognition.Settings;
using CEActRouting.Settings;
using CECommon.Structures;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.VeltaRio
{
    // ProjectsCollection.Projects is shared: the tests that resolve or add projects run one at a time.
    [Collection("Projects")]
    public class ClassLocatorTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("classlocator").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void ExecuteRecognisesThePdfAndStoresTheResultOnItsMedium()
        {
            var builder = new PdfDocumentBuilder();
            builder.AddPage(PageSize.A4).AddText("Purchase order 88", 20, new PdfPoint(72, 700), builder.AddStandard14Font(Standard14Font.Helvetica));
            string pdf = Path.Combine(folder, "order.pdf");
            File.WriteAllBytes(pdf, builder.Build());
            var doc = new WorkflowDocument { StoredFullName = pdf, Media = { new Medium() } };
            var settings = new OcrSettings { Id = Guid.NewGuid() };

            // Execute returns an empty collection for this document, and the outcome is read from
            // the medium instead.
            Assert.Empty(new ClassLocator { Name = "orders", OcrSettings = settings }.Execute(null, new List<WorkflowDocument> { doc }, 0, null, CancellationToken.None));

            OcrResult result = Assert.Single(doc.Media[0].OcrResults);
            // The stored result is tagged with the settings' Id as its ProfileId, and its single
            // page holds the PDF text.
            Assert.Equal((settings.Id, "Purchase order 88"), (result.ProfileId, result.Pages.Single().Ocr));
        }

        [Fact]
        public void ValidateResolvesModelPathsInTheProjectFolder()
        {
            var project = new Project { Id = Guid.NewGuid(), ProjectPath = folder };
            ProjectsCollection.Projects.Add(project);
            // An empty model.zip is enough for the model path to resolve, which leaves the missing
            // training folder as the only error.
            File.WriteAllText(Path.Combine(folder, "model.zip"), "");

            var locator = new ClassLocator { ProjectId = project.Id, ModelFileName = "model.zip", ModelTrainingFolder = "training" };

            Assert.Equal(new[] { "Training folder not set or cannot be accessed" }, locator.Validate().Select(p => p.ErrString));
        }
    }
}
