/*
 * Checks TableLocator using FormatLocators registered in the shared LocatorsCollection, which the
 * table refers to by Id. Execute fills the Results of each field with one value per item row, in
 * row order, taking the rows between the header line and the total line. StoreItems followed by
 * UpdateFromStored either keeps the Ids of the referenced locators or gives them new Ids,
 * according to the paste logic.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.VeltaRio
{
    // LocatorsCollection is shared by the tests that register locators.
    [Collection("Projects")]
    public class TableLocatorTests
    {
        /// <summary>
        /// Each call creates and registers a new locator named after its pattern, so A-\d+ appears
        /// twice, with different Ids.
        /// </summary>
        private static FormatLocator Registered(string pattern)
        {
            var locator = new FormatLocator { Name = pattern, Patterns = { new Pattern(true) { SearchPattern = pattern } } };
            LocatorsCollection.AddItemGlobal(locator, false);
            return locator;
        }

        /// <summary>
        /// A 'Description' header starts the table, a line starting with Total ends it, and an
        /// A-number starts each item row. The two fields take the item number and an amount with
        /// two decimals.
        /// </summary>
        private static TableLocator Table() => new TableLocator
        {
            Name = "items",
            LocatorTableStart = Registered("Description"),
            LocatorTableEnd = Registered("^Total"),
            LocatorLineItemStart = Registered(@"A-\d+"),
            TableLocatorFields =
            {
                new TableLocatorField { LocatorId = Registered(@"A-\d+").Id },
                new TableLocatorField { LocatorId = Registered(@"\d+\.\d\d").Id }
            }
        };

        [Fact]
        public void RowsBetweenHeaderAndTotalFillTheFields()
        {
            TableLocator table = Table();
            // A header, two item rows and a total line, spaced 0.1 apart on one page.
            OcrResult ocr = Result(
                Line(0, 0.1, (0.1, "Item"), (0.3, "Description"), (0.7, "Amount")),
                Line(0, 0.2, (0.1, "A-1"), (0.3, "Widget"), (0.7, "10.00")),
                Line(0, 0.3, (0.1, "A-2"), (0.3, "Gadget"), (0.7, "25.50")),
                Line(0, 0.4, (0.1, "Total"), (0.7, "35.50")));

            // Execute returns null here, and the values land on the fields.
            Assert.Null(table.Execute(null, new List<WorkflowDocument> { Doc(ocr) }, 0, new ConsoleProgress<ProgressMessage>(_ => { }), CancellationToken.None));

            // The header and total lines give no rows, so each field holds exactly the two item
            // values.
            Assert.Equal(new[] { "A-1", "A-2" }, table.TableLocatorFields[0].Results.Select(p => p.Value));
            Assert.Equal(new[] { "10.00", "25.50" }, table.TableLocatorFields[1].Results.Select(p => p.Value));
        }

        [Fact]
        public void AFieldIndexPastTheHitsOfARowGivesAnEmptyResult()
        {
            TableLocator table = Table();
            // Each row has only one amount, so index 5 is past its hits. MaxAlternatives is set to
            // 0 as well.
            table.TableLocatorFields[1].AlternativeIndex = 5;
            table.TableLocatorFields[1].MaxAlternatives = 0;
            OcrResult ocr = Result(
                Line(0, 0.1, (0.1, "Item"), (0.3, "Description"), (0.7, "Amount")),
                Line(0, 0.2, (0.1, "A-1"), (0.3, "Widget"), (0.7, "10.00")),
                Line(0, 0.3, (0.1, "A-2"), (0.3, "Gadget"), (0.7, "25.50")),
                Line(0, 0.4, (0.1, "Total"), (0.7, "35.50")));

            Assert.Null(table.Execute(null, new List<WorkflowDocument> { Doc(ocr) }, 0, new ConsoleProgress<ProgressMessage>(_ => { }), CancellationToken.None));

            // Each of the two rows still yields a result, with a null value.
            Assert.Equal(new string[] { null, null }, table.TableLocatorFields[1].Results.Select(p => p.Value));
        }

        [Fact]
        public void PastedTableRegistersItsLocatorsAsThePasteLogicSays()
        {
            TableLocator table = Table();
            // The Ids are captured before storing, so they can be compared after each paste.
            Guid start = table.LocatorTableStartId, field = table.TableLocatorFields[1].LocatorId;
            table.StoreItems();

            // Keep leaves the Ids as they were.
            table.UpdateFromStored(RulePasteLogic.Keep);
            Assert.Equal((start, field), (table.LocatorTableStartId, table.TableLocatorFields[1].LocatorId));

            // Duplicate gives the table start and the amount field new Ids.
            table.UpdateFromStored(RulePasteLogic.Duplicate);
            Assert.NotEqual(start, table.LocatorTableStartId);
            Assert.NotEqual(field, table.TableLocatorFields[1].LocatorId);
            // After the paste, the live table-start locator is the stored object itself, not a
            // copy.
            Assert.Same(table.StoredLocatorTableStart, table.LocatorTableStart);
        }
    }
}
