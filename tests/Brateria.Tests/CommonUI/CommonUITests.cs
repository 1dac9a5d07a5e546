/*
 * Checks that the field lookup dialog model searches only the filled cells of its search row, runs
 * the search in the background and lists the result rows after the search row.
 */
using CECommon.Structures;
using CECommonUI;
using Xunit;

namespace Brateria.Tests.CommonUI
{
    public class CommonUITests
    {
        [Fact]
        public void LookupSearchesFilledCellsAndListsResultsUnderSearchRow()
        {
            Dictionary<string, string> searched = null;
            var lookup = new FieldLookupDialogViewModel(new List<GridHeader> { new("Name", "Name"), new("City", "City") }, new List<string> { "", "Oslo" },
                s => { searched = s; return new List<ResultRow> { new() { Results = { "Nor AS", "Oslo" } } }; });

            // The search finishes asynchronously, so the test polls the status text for up to 5000
            // ms.
            Assert.True(SpinWait.SpinUntil(() => !lookup.SearchResult.StartsWith("Searching"), 5000));
            Assert.Equal("Search completed. Showing first 1 results", lookup.SearchResult);
            Assert.Equal(new Dictionary<string, string> { ["City"] = "Oslo" }, searched);
            Assert.IsType<SearchRow>(lookup.Items[0]);
            Assert.Equal(new[] { "Nor AS", "Oslo" }, lookup.Items[1].Results);
        }
    }
}
