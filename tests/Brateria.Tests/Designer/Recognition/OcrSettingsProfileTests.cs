/*
 * Round-trips one OCR settings profile through the configuration file, including its ABBYY engine
 * settings, language list, dictionary and region. The profile is added to the static
 * ProfilesCollection, saved with CEBaseSettings.SaveToXml, cleared from memory and read back with
 * LoadFromXml. The loaded profile is then compared with the original field by field.
 */
using CEActRecognition.Settings;
using CECommon.Structures;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Recognition
{
    /// <summary>
    /// The profile list is static, so tests sharing the Profiles collection run one after another
    /// instead of in parallel.
    /// </summary>
    [Collection("Profiles")]
    public class OcrSettingsProfileTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("profiles").FullName;

        public void Dispose()
        {
            // Emptied so that the saved profile does not leak into later tests that read the same
            // static list.
            ProfilesCollection.OcrSettingsProfiles.Clear();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OcrSettingsSaveAndLoadBackWithTheirProfile()
        {
            var engine = new OcrEngineAbbyySettings { MaxProcessors = 2, WordSepExcludedChars = "-/", Dictionary = new Dictionary { Name = "Cities" }, PreferExistingText = PreferExistingTextLogic.Always };
            engine.Languages.Add(OcrLanguages.Dutch);
            var ocr = new OcrSettings { Id = Guid.NewGuid(), Name = "Invoices", OcrEngineSettings = engine, IncludedBarcodeSettingsId = Guid.NewGuid(), WriteDeskewedCoordinates = true };
            ocr.Region.SearchablePages = "1,3-N";
            ProfilesCollection.OcrSettingsProfiles.Add(ocr);
            string file = Path.Combine(folder, "config.xml");

            new CEBaseSettings().SaveToXml(file);
            // Cleared before loading, so the single profile found afterwards can only have come
            // from the file.
            ProfilesCollection.OcrSettingsProfiles.Clear();
            new CEBaseSettings().LoadFromXml(file, true, false);

            var loaded = Assert.IsType<OcrSettings>(Assert.Single(ProfilesCollection.OcrSettingsProfiles));
            Assert.Equal((ocr.Id, "Invoices", ocr.IncludedBarcodeSettingsId, true, "1,3-N"), (loaded.Id, loaded.Name, loaded.IncludedBarcodeSettingsId, loaded.WriteDeskewedCoordinates, loaded.Region.SearchablePages));
            var loadedEngine = Assert.IsType<OcrEngineAbbyySettings>(loaded.OcrEngineSettings);
            Assert.Equal((2, "-/", "Cities", PreferExistingTextLogic.Always), (loadedEngine.MaxProcessors, loadedEngine.WordSepExcludedChars, loadedEngine.Dictionary.Name, loadedEngine.PreferExistingText));
            Assert.Equal(new[] { OcrLanguages.Dutch }, loadedEngine.Languages);
        }
    }
}
