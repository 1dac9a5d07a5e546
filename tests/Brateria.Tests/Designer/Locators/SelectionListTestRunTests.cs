/*
 * Runs a selection list locator in diagnostic mode over two text documents, using a catalog and a
 * golden set written to a temp folder. The run must write one CSV results file, with one row per
 * document, plus a ".run.json" file next to it. Dispose deletes the folder.
 */
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.ExtractionTypes.SelectionList;
using Xunit;

namespace Brateria.Tests.Designer.Locators
{
    [Collection("Projects")]
    public class SelectionListTestRunTests : IDisposable
    {
        /// <summary>
        /// There are two processes, each with one positive signal and one valuation rule; the two
        /// documents contain the signal phrases "invoice number" and "building permit".
        /// </summary>
        private const string Catalog = """
            { "schemaVersion": "1.0", "catalogId": "test", "catalogVersion": "2024",
              "sources": [ { "sourceId": "sl", "title": "Selection list" } ],
              "processes": [
                { "processKey": "invoices", "code": "1.1", "selectionListId": "sl", "official": { "title": "Invoices" },
                  "enrichment": { "positiveSignals": [ { "signalId": "i1", "value": "invoice number", "weight": 3 } ] },
                  "valuationRules": [ { "ruleId": "i-destroy", "action": "Destroy", "period": "P7Y" } ] },
                { "processKey": "permits", "code": "2.1", "selectionListId": "sl", "official": { "title": "Building permits" },
                  "enrichment": { "positiveSignals": [ { "signalId": "p1", "value": "building permit", "weight": 3 } ] },
                  "valuationRules": [ { "ruleId": "p-keep", "action": "Preserve" } ] } ] }
            """;

        private readonly string folder = Directory.CreateTempSubdirectory("selectionlistrun").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Writes the text into the test folder and returns the full path.
        /// </summary>
        private string Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
        }

        [Fact]
        public void TestRunOverTwoDocumentsWritesOneResultsFile()
        {
            SelectionListLocator locator = new SelectionListLocator
            {
                Name = "retention",
                CatalogPath = Write("catalog.json", Catalog),
                GoldenSetPath = Write("golden.csv", "FileName;ExpectedProcessKey\ninvoice.txt;invoices\npermit.txt;permits\n"),
                DiagnosticOutputMode = SelectionListDiagnosticOutputMode.Csv,
                DiagnosticOutputDirectory = Path.Combine(folder, "results")
            };
            SelectionListCatalogSnapshot catalog = SelectionListCatalogLoader.Load(locator.CatalogPath);
            // The golden set is loaded against the loaded catalog.
            SelectionListGoldenSet golden = SelectionListGoldenSet.Load(locator.GoldenSetPath, catalog.Catalog);

            string resultsFile;
            // Execute calls made inside the using block belong to this run, and Complete ends it
            // and returns the results file path.
            using (SelectionListDiagnosticRun run = locator.BeginDiagnosticRun())
            {
                foreach (string file in new[] { Write("invoice.txt", "Invoice number 4711"), Write("permit.txt", "Application for a building permit") })
                    locator.Execute(null, [new WorkflowDocument(Path.GetFileName(file), file)], 0, null, CancellationToken.None);
                resultsFile = run.Complete(golden, 2, 0, null, "hash");
            }

            string[] rows = File.ReadAllLines(resultsFile);
            // The three rows are the header plus one row per document, in the order the documents
            // were processed.
            Assert.Equal(3, rows.Length);
            Assert.Contains("\"invoice.txt\"", rows[1]);
            Assert.Contains("\"permit.txt\"", rows[2]);
            // The whole run writes only one CSV into the output folder.
            Assert.Single(Directory.GetFiles(locator.DiagnosticOutputDirectory, "*.csv"));
            // The run's side file is named after the results file with ".run.json" appended.
            Assert.Contains("\"Count\":2", File.ReadAllText(resultsFile + ".run.json"));
        }
    }
}
