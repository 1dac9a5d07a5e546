/*
 * Feeds MailHeaderLocator a synthetic page built with OcrText and checks how the name parts come
 * out under MergeMidParts and ShowBlocksOnly. The same locator runs twice over the same documents,
 * and Results reflects only the latest run.
 */
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;
using static Brateria.Tests.VeltaRio.OcrText;

namespace Brateria.Tests.VeltaRio
{
    // The start and end locators are looked up in LocatorsCollection, which other tests fill.
    [Collection("Projects")]
    public class MailHeaderLocatorTests
    {
        [Fact]
        public void MiddleNamePartsMergeIntoOneAndBlocksOnlyKeepTheHeaderWhole()
        {
            var locator = new MailHeaderLocator { MergeMidParts = true };
            // Five header lines sit 0.03 apart, from 0.10 to 0.22, followed by a closing line far
            // below at 0.80.
            var docs = new List<WorkflowDocument>
            {
                Doc(Result(
                    Line(0, 0.10, (0.1, "Jane"), (0.2, "Doe")),
                    Line(0, 0.13, (0.1, "Sales")),
                    Line(0, 0.16, (0.1, "Main"), (0.2, "Street"), (0.35, "1")),
                    Line(0, 0.19, (0.1, "12345"), (0.25, "Springfield")),
                    Line(0, 0.22, (0.1, "jane@example.com")),
                    Line(0, 0.80, (0.1, "Regards"))))
            };

            locator.Execute(null, docs, 0, null, CancellationToken.None);
            // Sales joins the street line as one middle part, while the e-mail line and Regards
            // give no name part.
            Assert.Equal(new[] { "Jane Doe", "Sales Main Street 1", "12345 Springfield" }, ((MailHeaderLocatorResult)Assert.Single(locator.Results)).NameParts.Select(p => p.Value));

            locator.ShowBlocksOnly = true;
            locator.Execute(null, docs, 0, null, CancellationToken.None);
            // With blocks only, the five header lines come back as one value in reading order, and
            // Regards stays out.
            Assert.Equal(new[] { "Jane Doe Sales Main Street 1 12345 Springfield jane@example.com" }, ((MailHeaderLocatorResult)Assert.Single(locator.Results)).NameParts.Select(p => p.Value));
        }
    }
}
