/*
 * Round-trips locators, extraction profiles, selection list settings and a script locator through
 * CEBaseSettings.SaveToXml and LoadFromXml. Each test fills the static collections, saves, empties
 * them and loads again, so whatever the asserts see can only have come from the file.
 */
using CECommon.Interfaces;
using CEImport;
using CEImport.Settings;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Locators
{
    /// <summary>
    /// Tests in the same named collection run one after the other, never in parallel with each
    /// other.
    /// </summary>
    [Collection("Projects")]
    public class LocatorSettingsTests
    {
        [Fact]
        public void LocatorsAndExtractionProfilesSaveAndLoadWithTheConfiguration()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory("config").FullName, "config.xml");
            // The values are set away from their defaults so the round trip shows that each one is
            // written and read back.
            FormatLocator number = new FormatLocator { Name = "number", MinConfidence = 50, Region = { LocX = 10, SearchablePages = "1" }, Patterns = { new Pattern(true) { SearchPattern = @"INV-\d+", Weight = 3 } } };
            // The combo refers to number, so after loading its item must point to the loaded
            // locator's id.
            LocatorsCollection.AllItems = new List<BaseLocator> { number, new ComboLocator { Name = "combo", ComboItems = { new LocatorComboItem(number, null) } } };
            ProfilesCollection.ExtractionSettingsProfiles = new() { new ExtractionSettings { Name = "invoices", ExtractionFields = { new ExtractionField { Name = "InvoiceNumber", SearchType = SearchTypes.Text, Locator = number } } } };

            // A new CEBaseSettings instance is enough because the locators and profiles are in
            // static collections.
            new CEBaseSettings().SaveToXml(file);
            // The collections are emptied so a passing assert cannot come from the objects still
            // in memory.
            LocatorsCollection.AllItems = new List<BaseLocator>();
            ProfilesCollection.ExtractionSettingsProfiles = new();
            new CEBaseSettings().LoadFromXml(file, true, false);

            FormatLocator loaded = Assert.Single(LocatorsCollection.FormatLocators.OfType<FormatLocator>());
            // The loaded locator keeps the saved Id, not a new one.
            Assert.Equal((number.Id, 50, 10d, "1", @"INV-\d+", 3), (loaded.Id, loaded.MinConfidence, loaded.Region.LocX, loaded.Region.SearchablePages, loaded.Patterns[0].SearchPattern, loaded.Patterns[0].Weight));
            Assert.Equal(number.Id, ((ComboLocator)LocatorsCollection.ComboLocators[0]).ComboItems[0].LocatorId);
            IExtractionField field = ((ExtractionSettings)ProfilesCollection.ExtractionSettingsProfiles[0]).ExtractionFields[0];
            // The field's locator must come back as the loaded locator object itself.
            Assert.Equal(("InvoiceNumber", SearchTypes.Text, (ILocator)loaded), (field.Name, field.SearchType, field.Locator));
        }

        [Fact]
        public void SelectionListSettingsSaveAndLoadWithTheConfiguration()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory("config").FullName, "config.xml");
            // The random Guid belongs to no registered locator; only the stored id is checked.
            Guid script = Guid.NewGuid();
            LocatorsCollection.AllItems = new List<BaseLocator> { new SelectionListLocator { Name = "retention", CandidateTypesScriptLocatorId = script, ResolveSubprocesses = true, PreselectionPath = "pre.json", GoldenSetTypeFilterRegex = "^inv", DiagnosticFeatureHashKey = "ab12", DiagnosticFeatureBucketCount = 4096 } };

            new CEBaseSettings().SaveToXml(file);
            LocatorsCollection.AllItems = new List<BaseLocator>();
            new CEBaseSettings().LoadFromXml(file, true, false);

            SelectionListLocator loaded = (SelectionListLocator)Assert.Single(LocatorsCollection.SelectionListLocators);
            Assert.Equal((script, true, "pre.json", "^inv", "ab12", 4096), (loaded.CandidateTypesScriptLocatorId, loaded.ResolveSubprocesses, loaded.PreselectionPath, loaded.GoldenSetTypeFilterRegex, loaded.DiagnosticFeatureHashKey, loaded.DiagnosticFeatureBucketCount));
        }

        [Fact]
        public void ScriptLocatorRunsItsScriptWhenTheConfigurationIsOpened()
        {
            // ScriptsFolder is static and is pointed at the temp folder. Script locators are
            // looked up in its Locators subfolder under the locator's name.
            string folder = CEScripting.Scripting.ScriptsFolder = Directory.CreateTempSubdirectory("config").FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Locators"));
            // The class name matches the locator's name "CustomerNumber". Execute upper-cases each
            // target text.
            File.WriteAllText(Path.Combine(folder, "Locators", "CustomerNumber.cs"), """
                using System.Collections.Generic;
                using System.Linq;
                using CECommon.Interfaces;
                using CECommon.Structures;

                public class CustomerNumber
                {
                    public List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs)
                    {
                        return targetText.Select(p => (IAlternative)new Alternative { Value = p.ToUpper() }).ToList();
                    }
                }
                """);
            LocatorsCollection.AllItems = new List<BaseLocator> { new ScriptLocator { Name = "CustomerNumber" } };
            string file = Path.Combine(folder, "config.xml");

            new CEBaseSettings().SaveToXml(file);
            LocatorsCollection.AllItems = new List<BaseLocator>();
            new CEBaseSettings().LoadFromXml(file, true, false);

            BaseLocator loaded = Assert.Single(LocatorsCollection.ScriptLocators);
            // After loading, the locator runs the script, so "c-100" comes back as "C-100".
            Assert.Equal(new[] { "C-100" }, loaded.Execute(new List<string> { "c-100" }, null, 0, null, CancellationToken.None).Select(p => p.Value));
        }
    }
}
