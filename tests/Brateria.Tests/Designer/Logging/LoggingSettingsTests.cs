/*
 * Checks that logging, licence and folder settings set on one CEBaseSettings are written by
 * SaveToXml and read back by LoadFromXml into a fresh instance.
 */
using CECommon.Structures;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Logging
{
    // What the logging, licence and folder settings screens edit is saved with the configuration
    // and loaded back.
    [Collection("Configuration")]
    public class LoggingSettingsTests
    {
        [Fact]
        public void LoggingLicenceAndFolderSettingsSaveAndLoadBack()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config.xml");
            var settings = new CEBaseSettings();
            settings.LoggingSettings.Enabled = true;
            settings.LoggingSettings.LogFolder = "/logs";
            settings.LoggingSettings.ProgressType = ProgressTypes.Highlevel;
            settings.LoggingSettings.LogRemovalType = LoggingSettings.LogRemovalTypes.Weekly;
            settings.LoggingSettings.StructureLogEnabled = true;
            settings.LoggingSettings.StructureLogFolder = "/structure";
            settings.LoggingSettings.IsStoreInfoSubject = true;
            settings.LicenseSettings.ActivatedLicenseFile = "/licence/brateria.lic";
            settings.LicenseSettings.WarningRemainingVolumePercentage = 10;
            settings.LicenseSettings.LicenseReportMailTo = "admin@example.test";
            settings.FolderSettings.TempFolder = "/temp";
            // AccountList is static and is set to an empty list, so the save does not pick up
            // accounts left by other tests.
            CEBaseSettings.AccountList = new List<BaseAccountSettings>();
            settings.SaveToXml(file);

            var loaded = new CEBaseSettings();
            // Loading into a separate instance shows the values come from the file and not from
            // the object that saved them.
            loaded.LoadFromXml(file, false, false);

            LoggingSettings logging = loaded.LoggingSettings;
            // IsStoreInfoFrom and IsStoreInfoAttachments were never set and load as false while
            // IsStoreInfoSubject loads as true, which shows each flag is stored separately.
            Assert.Equal((true, "/logs", ProgressTypes.Highlevel, LoggingSettings.LogRemovalTypes.Weekly, true, "/structure", false, true, false),
                (logging.Enabled, logging.LogFolder, logging.ProgressType, logging.LogRemovalType, logging.StructureLogEnabled, logging.StructureLogFolder, logging.IsStoreInfoFrom, logging.IsStoreInfoSubject, logging.IsStoreInfoAttachments));
            // The archive path was never set and loads as an empty string, not null.
            Assert.Equal(("/licence/brateria.lic", 10, "admin@example.test", ""),
                (loaded.LicenseSettings.ActivatedLicenseFile, loaded.LicenseSettings.WarningRemainingVolumePercentage, loaded.LicenseSettings.LicenseReportMailTo, loaded.LicenseSettings.LicenseReportArchivePath));
            // The folder settings travel in the same file as the logging and licence settings.
            Assert.Equal("/temp", loaded.FolderSettings.TempFolder);
        }
    }
}
