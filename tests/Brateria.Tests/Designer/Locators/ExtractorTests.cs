/*
 * Tests that Extractor fills a document's prepared extraction results through locators registered
 * in the global LocatorsCollection, using the default value when a locator finds nothing and the
 * fixed value for fixed fields. It also tests that a selection list model field is handed to the
 * static model engine, whose exception comes out of the extraction. Doc, Result and Line from
 * OcrText build the OCR text the locators search.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CEImport;
using CESelectionListModel;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.Designer.Locators
{
    // LocatorsCollection is shared by the tests that register locators.
    [Collection("Projects")]
    public class ExtractorTests
    {
        /// <summary>
        /// Builds a field with only the given settings; the optional arguments stay null when
        /// omitted.
        /// </summary>
        private static ExtractionField Field(string name, SearchTypes searchType, BaseLocator locator = null, string fixedValue = null, string defaultValue = null) =>
            new ExtractionField { Name = name, SearchType = searchType, Locator = locator, FixedValue = fixedValue, DefaultValue = defaultValue };

        [Fact]
        public void ExtractorFillsTheFieldsThroughTheirLocators()
        {
            FormatLocator number = new FormatLocator { Name = "number", Patterns = { new Pattern(true) { SearchPattern = @"INV-\d+" } } };
            FormatLocator missing = new FormatLocator { Name = "missing", Patterns = { new Pattern(true) { SearchPattern = @"ORDER-\d+" } } };
            // The locators are registered globally so the extractor can find them.
            LocatorsCollection.AddItemGlobal(number, false);
            LocatorsCollection.AddItemGlobal(missing, false);
            ExtractionSettings settings = new ExtractionSettings
            {
                Name = "invoices",
                ExtractionFields = { Field("InvoiceNumber", SearchTypes.Text, number), Field("Order", SearchTypes.Text, missing, defaultValue: "none"), Field("Kind", SearchTypes.Fixed, fixedValue: "invoice") }
            };
            // Only "INV-4711" in the OCR words matches the INV-\d+ pattern.
            WorkflowDocument doc = Doc(Result(Line(0, 0.1, (0.1, "Invoice"), (0.3, "INV-4711")), Line(0, 0.2, (0.1, "Total"), (0.3, "12.50"))));
            // One ExtractionResult per field must exist before extraction, in field order. The
            // extractor writes the values into them, and the asserted order follows this order.
            settings.ExtractionFields.ForEach(p => doc.ExtractionResults.Results.Add(new ExtractionResult { ExtractionField = p }));

            // The document is passed both as the process's attachment and as the document to
            // extract.
            new Extractor(null, 0, CancellationToken.None).ExtractFieldsDocument(new BaseDocumentProcess(0, null) { Attachments = { doc } }, doc, settings);

            Assert.Equal(new[] { "INV-4711", "none", "invoice" }, doc.ExtractionResults.Results.Select(p => p.Value));
        }

        [Fact]
        public void SelectionListModelFieldHandsOnToTheModelEngine()
        {
            // Builds a model root with a "v1" version folder holding empty manifest.json and
            // catalog.json, which ModelRoot and ModelVersion point to.
            string model = Directory.CreateTempSubdirectory("model").FullName;
            Directory.CreateDirectory(Path.Combine(model, "v1"));
            File.WriteAllText(Path.Combine(model, "v1", "manifest.json"), "{}");
            File.WriteAllText(Path.Combine(model, "v1", "catalog.json"), "{}");
            // Engine is static, so this assignment stays in place for later tests that use
            // SelectionListModelLocator.
            SelectionListModelLocator.Engine = SelectionListModelLocatorEngine.Execute;
            SelectionListModelLocator locator = new SelectionListModelLocator { Name = "model", ModelRoot = model, ModelVersion = "v1" };
            LocatorsCollection.AddItemGlobal(locator, false);
            ExtractionSettings settings = new ExtractionSettings { Name = "retention", ExtractionFields = { Field("Process", SearchTypes.SelectionListModel, locator) } };
            WorkflowDocument doc = Doc(Result(Line(0, 0.1, (0.1, "Invoice"))));
            doc.ExtractionResults.Results.Add(new ExtractionResult { ExtractionField = settings.ExtractionFields[0] });

            // The engine's NotSupportedException is not caught by ExtractFieldsDocument and
            // reaches the test.
            NotSupportedException error = Assert.Throws<NotSupportedException>(() => new Extractor(null, 0, CancellationToken.None).ExtractFieldsDocument(new BaseDocumentProcess(0, null) { Attachments = { doc } }, doc, settings));

            Assert.Equal("The selection list model engine is not part of this build.", error.Message);
        }
    }
}
