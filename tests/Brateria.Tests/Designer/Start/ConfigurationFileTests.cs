/*
 * Saves a CEBaseSettings with a few values set, then opens the file into a fresh instance and
 * checks the values come back. One test covers logging, the license and class locators; the other
 * covers the working folder and the database connection. Each test writes to a uniquely named file
 * in the temporary folder and deletes it once loaded.
 */
using CEImport.Settings;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Start
{
    // The designer's Save writes the open configuration (CEBaseSettings.SaveToXml); Open reads it
    // back (LoadFromXml) as the services do.
    [Collection("Configuration file")]
    public class ConfigurationFileTests
    {
        [Fact]
        public void SavedConfigurationOpensWithItsParts()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var settings = new CEBaseSettings();
            settings.LoggingSettings.Enabled = true;
            settings.LoggingSettings.LogFolder = "/var/log/brateria";
            settings.LicenseSettings.ActivatedLicenseFile = "brateria.lic";
            var locator = new ClassLocator { Name = "Invoices", ModelFileName = "invoices.model" };
            // Class locators live in a static collection rather than on the settings object, and
            // the save picks them up from there. The list stays set after the test.
            LocatorsCollection.ClassLocators = new List<BaseLocator> { locator };
            settings.SaveToXml(file);

            var opened = new CEBaseSettings();
            // Assert.Single below shows that loading replaced the static locator list rather than
            // adding to it.
            opened.LoadFromXml(file, false, false);
            // Deleted before the asserts, so a failing assert leaves no file behind.
            File.Delete(file);

            Assert.True(opened.LoggingSettings.Enabled);
            Assert.Equal("/var/log/brateria", opened.LoggingSettings.LogFolder);
            Assert.Equal("brateria.lic", opened.LicenseSettings.ActivatedLicenseFile);
            var loaded = Assert.IsType<ClassLocator>(Assert.Single(LocatorsCollection.ClassLocators));
            Assert.Equal((locator.Id, "Invoices", "invoices.model"), (loaded.Id, loaded.Name, loaded.ModelFileName));
        }

        // What the configuration screen sets: the working folder and the product database.
        [Fact]
        public void SavedConfigurationOpensWithItsWorkingFolderAndDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // Only that this string comes back unchanged is checked; nothing connects to it.
            const string connection = "Data Source=sql01;Initial Catalog=Brateria;Integrated Security=True";
            var settings = new CEBaseSettings();
            settings.FolderSettings.TempFolder = "/work/brateria";
            settings.DataBaseSettings.ConnectionString = connection;
            settings.SaveToXml(file);

            var opened = new CEBaseSettings();
            opened.LoadFromXml(file, true, false);
            File.Delete(file);

            Assert.Equal(("/work/brateria", connection), (opened.FolderSettings.TempFolder, opened.DataBaseSettings.ConnectionString));
        }
    }
}
