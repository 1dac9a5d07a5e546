/*
 * Saves a test suite to a file, reads it back with Json.NET, and checks its document list, its
 * fields and the results file it points at.
 */
using CECommon.Structures;
using Newtonsoft.Json;
using Xunit;

namespace Brateria.Tests.Designer.Workflows
{
    public class TestSuiteTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("testsuite").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void SuiteFileLoadsWithItsDocumentsAndExpectedResults()
        {
            string docs = Directory.CreateDirectory(Path.Combine(folder, "docs")).FullName;
            // Mixed-case extensions and a .txt file test which files count as documents.
            foreach (string name in new[] { "b.PDF", "a.tif", "notes.txt" })
                File.WriteAllText(Path.Combine(docs, name), "");
            string results = Path.Combine(folder, "expected.csv");
            File.WriteAllLines(results, new[] { "File;InvoiceNumber", "a.tif;1001" });
            string suiteFile = Path.Combine(folder, "suite.otf");
            // The second document folder is never created.
            new TestSuiteModel { DocumentFolders = { docs, Path.Combine(folder, "missing") }, ResultsFile = results, Fields = { "InvoiceNumber" } }.Save(suiteFile);

            var suite = JsonConvert.DeserializeObject<TestSuiteModel>(File.ReadAllText(suiteFile));

            // GetDocumentFiles returns a.tif then b.PDF, leaves out notes.txt, and does not fail
            // on the missing folder.
            Assert.Equal(new[] { Path.Combine(docs, "a.tif"), Path.Combine(docs, "b.PDF") }, suite.GetDocumentFiles());
            Assert.Equal(new[] { "InvoiceNumber" }, suite.Fields);
            Assert.Equal("a.tif;1001", File.ReadAllLines(suite.ResultsFile)[1]);
        }
    }
}
