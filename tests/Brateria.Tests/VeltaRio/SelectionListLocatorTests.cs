/*
 * Runs SelectionListLocator against a small JSON catalog and against documents written to a
 * temporary folder as plain text or Word files. Each run writes the catalog to catalog.json and
 * executes the locator with a progress sink that records messages. It then reads the locator's
 * Results back in document order. Further tests cover the diagnostic files, subprocess resolution,
 * evaluation against a golden CSV, validation of the catalog and the golden set, keeping the last
 * good catalog after a failed reload, and the top-three metric.
 */
using CECommon.Structures;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.ExtractionTypes.SelectionList;
using Xunit;

namespace Brateria.Tests.VeltaRio
{
    // ProjectsCollection.Projects is shared: the tests that resolve or add projects run one at a time.
    [Collection("Projects")]
    public class SelectionListLocatorTests : IDisposable
    {
        /// <summary>
        /// Two processes. Invoices has two signals of weight 3, one of them in the required group
        /// 'invoice', and a Destroy rule with a seven-year ISO-8601 period. Permits has one signal
        /// and a Preserve rule without a period.
        /// </summary>
        private const string Catalog = """
            {
              "schemaVersion": "1.0", "catalogId": "test", "catalogVersion": "2024",
              "sources": [ { "sourceId": "sl", "title": "Selection list" } ],
              "processes": [
                { "processKey": "invoices", "code": "1.1", "selectionListId": "sl",
                  "official": { "title": "Invoices" },
                  "enrichment": {
                    "positiveSignals": [
                      { "signalId": "i1", "value": "invoice number", "weight": 3, "group": "invoice" },
                      { "signalId": "i2", "value": "amount due", "weight": 3 } ],
                    "requiredSignalGroups": [ "invoice" ] },
                  "valuationRules": [ { "ruleId": "i-destroy", "action": "Destroy", "period": "P7Y" } ] },
                { "processKey": "permits", "code": "2.1", "selectionListId": "sl",
                  "official": { "title": "Building permits" },
                  "enrichment": { "positiveSignals": [ { "signalId": "p1", "value": "building permit", "weight": 3 } ] },
                  "valuationRules": [ { "ruleId": "p-keep", "action": "Preserve" } ] } ]
            }
            """;

        private readonly string folder = Directory.CreateTempSubdirectory("selectionlist").FullName;
        /// <summary>
        /// Filled through the progress sink in Run. Each test gets a new list, because xUnit makes
        /// a new instance for each test.
        /// </summary>
        private readonly List<ProgressMessage> messages = new List<ProgressMessage>();

        public void Dispose() => Directory.Delete(folder, true);

        private string Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
        }

        private string Docx(string name, string text)
        {
            // The using block closes the document before its path is returned, so the package is
            // complete on disk.
            using (var document = WordprocessingDocument.Create(Path.Combine(folder, name), WordprocessingDocumentType.Document))
                document.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text(text)))));
            return Path.Combine(folder, name);
        }

        private static WorkflowDocument Doc(string file) =>
            new WorkflowDocument { StoredFullName = file, OriginalFileName = file, Media = { new Medium() } };

        /// <summary>
        /// Rewrites catalog.json on each call, so a test can pass an edited copy of the catalog.
        /// </summary>
        private SelectionListLocator Locator(string catalog = Catalog) =>
            new SelectionListLocator { Name = "retention", CatalogPath = Write("catalog.json", catalog) };

        private List<SelectionListLocatorResult> Run(SelectionListLocator locator, params WorkflowDocument[] docs)
        {
            // The document list is new on each call, but messages from every run accumulate in the
            // same list.
            locator.Execute(null, docs.ToList(), 0, new ConsoleProgress<ProgressMessage>(messages.Add), CancellationToken.None);
            return locator.Results.Cast<SelectionListLocatorResult>().ToList();
        }

        /// <summary>
        /// The invoice comes first and the permit second, so callers read results[0] and results[1]
        /// in that order. The invoice text contains both invoice phrases, while the permit contains
        /// only 'building permit'.
        /// </summary>
        private List<SelectionListLocatorResult> RunInvoiceAndPermit(SelectionListLocator locator) =>
            Run(locator, Doc(Write("invoice.txt", "Invoices\nInvoice number 4711\nAmount due: 120 EUR")), Doc(Docx("permit.docx", "Application for a building permit")));

        [Fact]
        public void TextAndDocxDocumentsGetDecisionRowsAndDiagnostics()
        {
            SelectionListLocator locator = Locator();
            locator.DiagnosticOutputMode = SelectionListDiagnosticOutputMode.Both;
            locator.DiagnosticOutputDirectory = Path.Combine(folder, "diagnostics");

            List<SelectionListLocatorResult> results = RunInvoiceAndPermit(locator);

            SelectionListLocatorResult invoice = results[0], permit = results[1];
            // Both invoice signals and the required group are found, so the invoice matches
            // outright and its Type is the process key.
            Assert.Equal((SelectionListDecisionStatus.AutoMatch, "invoices", "invoices", "1.1"), (invoice.DecisionStatus, invoice.Type, invoice.ProcessKey, invoice.ProcessCode));
            // The rule of the accepted process supplies the action and the period.
            Assert.Equal((SelectionListValuationStatus.Resolved, "i-destroy", "Destroy", "P7Y"), (invoice.ValuationStatus, invoice.ValuationRuleId, invoice.ValuationAction, invoice.RetentionPeriod));
            // The permit matches one signal of weight 3 and goes to review. Its Type becomes
            // ReviewType, ProcessKey stays null, and permits is only suggested.
            Assert.Equal((SelectionListDecisionStatus.Review, SelectionListLocator.ReviewType, null, "permits", "Building permits"), (permit.DecisionStatus, permit.Type, permit.ProcessKey, permit.SuggestedProcessKey, permit.SuggestedProcessTitle));
            // The Both mode writes one CSV file and one JSONL file. The CSV has a header plus one
            // row per document, and the JSONL has one line per document.
            string[] csv = File.ReadAllLines(Directory.GetFiles(locator.DiagnosticOutputDirectory, "*.csv").Single());
            Assert.Equal(3, csv.Length);
            // Values are quoted, and the first data row is the invoice.
            Assert.Contains("\"invoice.txt\"", csv[1]);
            Assert.Contains("\"AutoMatch\"", csv[1]);
            Assert.Equal(2, File.ReadAllLines(Directory.GetFiles(locator.DiagnosticOutputDirectory, "*.jsonl").Single()).Length);
        }

        [Fact]
        public void ResolvedSubprocessesAreTheAcceptedProcessesChildren()
        {
            // Inserts a credit-notes process as the first catalog entry. It is a child of invoices
            // and has no signals of its own.
            SelectionListLocator locator = Locator(Catalog.Replace("\"processes\": [", "\"processes\": [ { \"processKey\": \"credit-notes\", \"parentProcessKey\": \"invoices\", \"selectionListId\": \"sl\", \"official\": { \"title\": \"Credit notes\" } },"));
            locator.ResolveSubprocesses = true;

            List<SelectionListLocatorResult> results = RunInvoiceAndPermit(locator);

            // The accepted invoices process has credit-notes as its child, so it is Resolved. The
            // permit, which is under review, gets Unresolved.
            Assert.Equal(("credit-notes", SelectionListSubprocessStatus.Resolved), (results[0].SubprocessNames, results[0].SubprocessStatus));
            Assert.Equal(SelectionListSubprocessStatus.Unresolved, results[1].SubprocessStatus);
        }

        [Fact]
        public void GoldenSetGivesEvaluationSummary()
        {
            SelectionListLocator locator = Locator();
            // A header line is followed by one expectation per document, and the permit row leaves
            // its rule empty. The invoice expects 'Matched', while its actual status is AutoMatch.
            locator.GoldenSetPath = Write("golden.csv", "FileName;ExpectedProcessKey;ExpectedValuationRuleId;ExpectedDecisionStatus\ninvoice.txt;invoices;i-destroy;Matched\npermit.docx;permits;;Review\n");
            Assert.Empty(locator.Validate());
            // The golden set is loaded against the catalog so that its process keys can be
            // checked.
            SelectionListGoldenSet golden = SelectionListGoldenSet.Load(locator.GoldenSetPath, SelectionListCatalogLoader.Load(locator.CatalogPath).Catalog);

            SelectionListEvaluationSummary summary = SelectionListEvaluationSummary.Calculate(RunInvoiceAndPermit(locator)
                .Select(p => new SelectionListEvaluationRow { Actual = p, Golden = golden.Find(p.FileName) }));

            // There are 2 rows and both processes are right, the permit through its suggestion,
            // giving accuracy 2/2 = 1.0. There is one AutoMatch and it is right, giving precision
            // 1.0, and coverage is 1 of 2 = 0.5. Valuation is right for both rows, giving 1.0.
            Assert.Equal((2, 2, 1.0, 1, 1.0, 0.5, 1.0), (summary.Count, summary.ProcessCorrectCount, summary.ProcessAccuracy, summary.AutoMatchCount, summary.AutoMatchPrecision, summary.AutoMatchCoverage, summary.ValuationAccuracy));
        }

        [Fact]
        public void ValidateReportsEveryBrokenRuleOfTheCatalog()
        {
            // Turns the Preserve rule into an unknown Keep action with a period that is not
            // ISO-8601. It also replaces the group of i1 with an unknown channel, which leaves the
            // required group 'invoice' undefined.
            SelectionListLocator locator = Locator(Catalog.Replace("\"Preserve\" }", "\"Keep\", \"period\": \"7 years\" }").Replace("\"group\": \"invoice\"", "\"channels\": [ \"footer\" ]"));

            // All four problems come back in a single validation error.
            string error = Assert.Single(locator.Validate()).ErrString;

            Assert.Contains("Valuation rule 'p-keep' has unsupported action 'Keep'.", error);
            Assert.Contains("Valuation rule 'p-keep' has invalid ISO-8601 period '7 years'.", error);
            Assert.Contains("Signal 'i1' references unsupported channel 'footer'.", error);
            Assert.Contains("Process 'invoices' references unknown signal group 'invoice'.", error);
        }

        [Fact]
        public void BrokenGoldenSetListsEveryBadLine()
        {
            SelectionListCatalog catalog = SelectionListCatalogLoader.Load(Write("catalog.json", Catalog)).Catalog;
            string golden = Write("golden.csv", "FileName;ExpectedProcessKey;ExpectedDecisionStatus\na.pdf;unknown;\n;invoices;Maybe\nb.pdf;permits;\nb.pdf;invoices;\n");

            // Load throws InvalidDataException, and its message lists every problem.
            string error = Assert.Throws<InvalidDataException>(() => SelectionListGoldenSet.Load(golden, catalog)).Message;

            Assert.Contains("Line 2: unknown ExpectedProcessKey 'unknown'.", error);
            Assert.Contains("Line 3: FileName is required.", error);
            Assert.Contains("Line 3: invalid ExpectedDecisionStatus 'Maybe'.", error);
            Assert.Contains("FileName 'b.pdf' is ambiguous", error);
        }

        [Fact]
        public void CatalogThatNoLongerLoadsKeepsTheLastOneWithAWarning()
        {
            SelectionListLocator locator = Locator();
            // The first run loads a good catalog, and the file is then broken before the second
            // run.
            Run(locator, Doc(Write("first.txt", "Application for a building permit")));
            File.WriteAllText(locator.CatalogPath, "{ broken");

            SelectionListLocatorResult result = Run(locator, Doc(Write("second.txt", "Application for a building permit"))).Single();

            // The second run still decides with the earlier catalog, which the warning names by
            // its catalogId and catalogVersion.
            Assert.Equal("permits", result.SuggestedProcessKey);
            Assert.Contains(messages, p => p.Type == ProgressTypes.WARNING && p.Text.StartsWith("Selection list catalog reload failed; continuing with catalog test 2024"));
        }

        [Fact]
        public void TopThreeAccuracyCountsOnlyTheFirstThreeCandidates()
        {
            // Four candidates in order, a to d. The expected key d comes fourth.
            var candidates = new[] { "a", "b", "c", "d" }.Select(p => new SelectionListCandidate { Process = new SelectionListProcess { ProcessKey = p } }).ToList();
            var row = new SelectionListEvaluationRow
            {
                Golden = new SelectionListGoldenRow { FileName = "x.pdf", ExpectedProcessKey = "d" },
                Actual = new SelectionListLocatorResult { DecisionStatus = SelectionListDecisionStatus.Review, SuggestedProcessKey = "a", Candidates = candidates }
            };

            // d falls outside the first three, so top-three accuracy is 0 for this single row.
            Assert.Equal(0, SelectionListEvaluationSummary.Calculate(new[] { row }).TopThreeAccuracy);
        }
    }
}
