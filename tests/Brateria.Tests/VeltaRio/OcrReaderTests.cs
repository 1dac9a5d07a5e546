/*
 * Drives the searches of OcrReader over a fixed invoice of four lines built with OcrText. It
 * covers regex values with anchors and regions, record lookups in a CSV file, and type lookups in
 * a function file. SearchRegex returns one alternative per match, in page and line order, and
 * anchor weights become the confidence of those alternatives.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.VeltaRio
{
    // ProjectsCollection.Projects is shared: the tests that resolve or add projects run one at a time.
    [Collection("Projects")]
    public class OcrReaderTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("ocrreader").FullName;
        private readonly OcrReader reader = new OcrReader();

        /// <summary>
        /// Page 0 holds three lines. Page 1 holds one line whose value 5050, at 0.6, sits left of
        /// its Amount due label.
        /// </summary>
        private readonly OcrResult invoice = Result(
            Line(0, 0.1, (0.1, "Acme"), (0.3, "Berlin")),
            Line(0, 0.2, (0.1, "Invoice"), (0.25, "number:"), (0.5, "4711")),
            Line(0, 0.3, (0.1, "Order"), (0.5, "9999")),
            Line(1, 0.2, (0.6, "5050"), (0.8, "Amount"), (0.9, "due")));

        public void Dispose() => Directory.Delete(folder, true);

        private static List<IExtractionPattern> Patterns(string pattern) => new List<IExtractionPattern> { new Pattern(true) { SearchPattern = pattern } };

        [Fact]
        public void AnchorWestOfAValueRaisesItsConfidence()
        {
            var anchor = new LocatorAnchor { SearchPattern = "Invoice number", Weight = 50, AnchorDistanceX = 50, AnchorPositions = { AnchorPositions.West } };

            // The anchor text 'Invoice number' is matched against the words 'Invoice number:',
            // with ':' passed as the fifth argument.
            List<IAlternative> found = reader.SearchRegex(invoice, Patterns(@"\d{4}"), new Region(), new List<LocatorAnchor> { anchor }, ":", null, false, 0);

            // Only 4711 has the anchor to its west. 'number:' spans 0.25 to 0.39 and the value
            // starts at 0.5, so 4711 takes the full weight of 50, while 9999 and 5050 get 0.
            Assert.Equal(new[] { ("4711", 50, "Invoice number (W)"), ("9999", 0, ""), ("5050", 0, "") },
                found.Cast<Alternative>().Select(p => (p.Value, p.Confidence, p.MatchedAnchorsString)));
            // The line of the alternative starts at the matched word (0.5), not at the first word
            // of the text line (0.1).
            Assert.Equal(0.5, found[0].Line.Left);
        }

        [Fact]
        public void AnchorPositionTickedInTheDesignerRaisesItsConfidence()
        {
            // Ticking East in the view model's list has to reach the wrapped LocatorAnchor,
            // because the search below uses anchor.Anchor rather than the view model.
            var anchor = new SolveRia.LocatorAnchorViewModel(new LocatorAnchor { SearchPattern = "Amount due", Weight = 30, AnchorDistanceX = 30 });
            anchor.AnchorPositionsList.Single(p => p.Text == nameof(AnchorPositions.East)).IsSelected = true;

            List<IAlternative> found = reader.SearchRegex(invoice, Patterns(@"\d{4}"), new Region(), new List<LocatorAnchor> { anchor.Anchor }, null, null, false, 0);

            // 5050 at 0.6 has 'Amount due' to its east at 0.8, so only 5050 gains the weight of
            // 30.
            Assert.Equal(new[] { ("4711", 0), ("9999", 0), ("5050", 30) }, found.Select(p => (p.Value, p.Confidence)));
        }

        [Fact]
        public void RecordsAndFunctionFilesAreLookedUpInTheText()
        {
            // Both files are separated by semicolons. The customer file has a Name;City header,
            // and each function line starts with a type and a subtype.
            File.WriteAllText(Path.Combine(folder, "customers.csv"), "Name;City\nAcme;Berlin\nBeta;Paris\nGamma;Berlin\n");
            File.WriteAllText(Path.Combine(folder, "functions.csv"), "Finance;Invoices;invoice number;amount due\nHR;Hiring;vacancy\n");
            var database = new DatabaseLocator { Database = new LocalDatabase { ConnectionString = Path.Combine(folder, "customers.csv") } };
            var functions = new FunctionFileLocator { RootFolder = folder, ContainsSubType = true, IgnoreChars = ":" };

            // Record matches are written onto database.Results rather than returned.
            reader.SearchRecordsOcrResult(invoice, database, new Region());
            IFunctionFileLocatorResult function = Assert.Single(reader.SearchFunctionFilesOcrResult(invoice, functions, new Region()));

            // The text holds both Acme and Berlin. The Acme row therefore matches both columns
            // (100), Gamma matches only City (50), and Beta matches nothing and is left out.
            Assert.Equal(new[] { (100, "Acme"), (50, "Gamma") }, database.Results.Select(p => (p.Confidence, p.Fields[0].ResultValue)));
            // Only the phrases of the Finance line appear in the invoice once ':' is ignored. The
            // HR phrase 'vacancy' does not appear.
            Assert.Equal(("Finance", "Invoices"), (function.Type, function.SubType));
        }

        [Fact]
        public void RegionPagesAndExcludePatternsLimitTheValues()
        {
            // LocX and Width are percentages of the page width, and '2-N' means page 2 through the
            // last page.
            var rightHalfOfPage2 = new Region { LocX = 50, Width = 50, SearchablePages = "2-N" };

            // Only 5050 lies on page 2 and to the right of the middle.
            Assert.Equal(new[] { "5050" }, reader.SearchRegex(invoice, Patterns(@"\d{4}"), rightHalfOfPage2, null, null, null, false, 0).Select(p => p.Value));
            // Page 1 alone gives 4711 and 9999, and the exclude pattern drops values that start
            // with 9 or 5.
            Assert.Equal(new[] { "4711" }, reader.SearchRegex(invoice, Patterns(@"\d{4}"), new Region { SearchablePages = "1" }, null, null, Patterns("^9|^5"), false, 0).Select(p => p.Value));
            // A search with no match in the region gives null, not an empty list.
            Assert.Null(reader.SearchRegex(invoice, Patterns("Invoice"), new Region { LocX = 50, Width = 50 }, null, null, null, false, 0));
            // A result without pages throws a plain Exception, and Assert.Throws checks for that
            // exact type.
            Assert.Throws<Exception>(() => reader.SearchRegex(new OcrResult(), Patterns("x"), new Region(), null, null, null, false, 0));
        }
    }
}
